/*
 * Keeps the session state for one client: at most one logged-on user, a cache of service providers
 * built on demand, a per-client file cache folder and a last-call tick. A caller builds a subclass
 * with a client id, logs a user on through Login or AutoLogin, then asks GetsService for services,
 * which come from a static factory table on first request and are cached by type. Logout, Dispose
 * and the user's own UserLogOff event share one teardown: drop the event subscription, dispose and
 * clear the cached providers, and clear the login user. Logon, logoff, service lookup and teardown
 * all lock the instance itself, while the user field also has its own lock for plain reads.
 * Failures go to the trace log, and successful logons and logoffs go to the user log.
 */
namespace Quavito.Hematology.Applications
{
    using Quavito.Hematology.CoreDomains;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.UserLogService;
    using Quavito.Hematology.Utility;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Base for the per-client contexts; it is also its own IUserLoginService, which GetsService
    /// returns directly.
    /// </summary>
    class ClientServiceProviderContextBase : IDisposable, IUserLoginService
    {
        #region 静态变量与方法

        /// <summary>
        /// Shared root for the cached files of every client; each context uses a subfolder named by
        /// its client id.
        /// </summary>
        private static readonly string CacheDir = Path.Combine(RepositoryFactory.DatPath, "FileCache");

        /// <summary>
        /// Filled once by the static constructor; maps a requested service type to a function that
        /// builds that service for a given context.
        /// </summary>
        private static Dictionary<Type, Func<ClientServiceProviderContextBase, ServiceProviderBase>> serviceProviderFactories;

        /// <summary>
        /// Runs once, before the type is first used, so the factory table exists before any
        /// GetsService call and cached files left by an earlier process are removed.
        /// </summary>
        static ClientServiceProviderContextBase()
        {
            serviceProviderFactories = CreateServiceProviderFactories();

            FileSystemOperator.DeleteDir(CacheDir, true);
        }

        #endregion

        #region 变量

        /// <summary>
        /// Set at the end of Dispose(bool); once it is true, GetsService throws
        /// ObjectDisposedException.
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// Read and written through LoginUser, whose accessors take userLock; null means no user is
        /// logged on in this context.
        /// </summary>
        private IUser loginUser;
        
        /// <summary>
        /// Millisecond count from Environment.TickCount, taken at construction and refreshed only
        /// by UpdateLastCallTick; it wraps to negative after about 24.9 days of system uptime.
        /// </summary>
        private int lastCallTick = Environment.TickCount;

        /// <summary>
        /// Services created for this client, keyed by requested type; guarded by the instance lock
        /// and emptied on logout, user logoff and dispose.
        /// </summary>
        private Dictionary<Type, ServiceProviderBase> serviceProviders = new Dictionary<Type,ServiceProviderBase>();

        private string clientID;

        private int keepAliveTimeout;

        private readonly object userLock = new object();

        private readonly object fileCacheDirLock = new object();

        #endregion

        #region 构造与析构

        /// <summary>
        /// Throws ArgumentNullException for both null and empty ids, because the id names this
        /// client's cache subfolder.
        /// </summary>
        protected ClientServiceProviderContextBase(string srcClientID, int srcKeepAliveTimeout)
        {
            if (string.IsNullOrEmpty(srcClientID))
            {
                throw new ArgumentNullException("srcClientID");
            }

            this.clientID = srcClientID;
            this.keepAliveTimeout = srcKeepAliveTimeout;
        }

        /// <summary>
        /// Runs only if Dispose() was never called, since Dispose suppresses finalization; it does
        /// the same teardown with isDisposing false.
        /// </summary>
        ~ClientServiceProviderContextBase()
        {
            this.Dispose(false);
        }

        #endregion

        #region 属性

        public int KeepAliveTimeout
        {
            get
            {
                return this.keepAliveTimeout;
            }
        }

        public int LastCallTick
        {
            get
            {
                return this.lastCallTick;
            }
        }

        public bool IsDisposed
        {
            get
            {
                return this.isDisposed;
            }
        }

        public string LoginUserName
        {
            get
            {
                IUser currentUser = this.LoginUser;
                // Gives an empty string rather than null when no user is held.
                string currentUserName = currentUser == null ? string.Empty : currentUser.UserName;

                return currentUserName;
            }
        }

        public IUser LoginUser
        {
            get
            {
                lock (this.userLock)
                {
                    return this.loginUser;
                }
            }

            // Every write happens while the instance lock is also held, so userLock alone only
            // protects readers.
            private set
            {
                lock (this.userLock)
                {
                    this.loginUser = value;
                }
            }
        }

        public string FileCacheDir
        {
            get
            {
                // The lock stops two threads from creating the folder at once; for client id "abc"
                // the path is DatPath, FileCache, abc combined.
                lock (this.fileCacheDirLock)
                {
                    string path = Path.Combine(CacheDir, this.clientID);
                    // Checked on every read, so the folder is created again if it was deleted
                    // after an earlier read.
                    if (!Directory.Exists(path))
                    {
                        FileSystemOperator.CreateDir(path, true);
                    }
                    return path;
                }
            }
        }

        public Quavito.Hematology.CommonTypes.UserStatus Status
        {
            get
            {
                // Depends only on whether this context holds a user object, not on that user's own
                // UserStatus.
                lock (this.userLock)
                {
                    return this.loginUser == null ? 
                        Quavito.Hematology.CommonTypes.UserStatus.LogOff : 
                        Quavito.Hematology.CommonTypes.UserStatus.LogOn;
                }
            }
        }

        #endregion

        #region IUserLoginService

        /// <summary>
        /// Logs a user on without a password and creates the account if the name is unknown; unlike
        /// Login, it checks no admin limit and calls no TryLogout.
        /// </summary>
        public UserReturnType AutoLogin(string username, string signature)
        {
            ClientServiceProviderContextBase outerClass = this;
            IUserRepository reps = null;
            IUser user = null;
            bool hasLoginUser = false, loginRes = false;
            ErrorInfo loginError = ErrorInfo.Ok;
            bool isSuccess = false;
            try
            {
                // Passed into the new UserInfo and also as the first argument of user.Login below.
                const string ADMIN_ROLE = "Operator";
                reps = RepositoryFactory.GetRepository(typeof(IUser)) as IUserRepository;
                // If the user repository cannot be resolved, the result is Unknown; the finally
                // block still writes the failure trace.
                if(reps == null)
                {
                    return UserReturnType.Unknown;
                }
                user = reps.Query(username);
                // The new account is built with the Normal role and the given name and signature,
                // and is stored before any logon check, so it stays even if the logon below fails.
                if (user == null)
                {
                    //Create 
                    Quavito.Hematology.CommonTypes.UserInfo userinfo = 
                        new Quavito.Hematology.CommonTypes.UserInfo(Quavito.Hematology.CommonTypes.UserRole.Normal, username, ADMIN_ROLE, signature, string.Empty, true);
                    user = UserFactory.Instance.Create(userinfo);
                    reps.Add(user);
                }
                // Same lock as Login, Logout, GetsService and Dispose, so two logons on one
                // context cannot both pass the null check.
                lock (outerClass)
                {
                    hasLoginUser = this.LoginUser != null;
                    if (hasLoginUser)
                    {
                        return UserReturnType.OnLine;
                    }
                    loginRes = user.Login(ADMIN_ROLE, Quavito.Hematology.CommonTypes.LogOnType.SysAuto);
                    // LastError is read straight after the call, before another call can replace
                    // it.
                    loginError = ErrorService.Instance.LastError;
                    if (!loginRes)
                    {
                        // A relogin denial maps to OnLine; every other error maps to Unknown.
                        return loginError.Code == ErrorCode.UserReloginDeny ? UserReturnType.OnLine : UserReturnType.Unknown;
                    }
                    Quavito.Hematology.CommonTypes.UserInfo curPara = user.UserInfo;
                    // A null stored signature counts as empty: stored null and passed "" compare
                    // equal, so nothing is rewritten.
                    string curSignature = curPara.Signature != null ? curPara.Signature.ToString() : string.Empty;
                    if (curSignature != signature)
                    {
                        curPara.Signature = signature;
                        // The new signature is written to the user object and then to the
                        // repository.
                        user.Update(curPara);
                        reps.Update(user);
                    }
                    this.LoginUser = user;
                    // Subscribed only after success, so OnUserLogOff can reset this context when
                    // this user logs off.
                    user.UserLogOff += new EventHandler(this.OnUserLogOff);
                    isSuccess = true;
                    return UserReturnType.Succeed;
                }
            }
            finally
            {
                // The finally runs on every return and on exceptions; only the Succeed path sets
                // isSuccess.
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("UserLoginServiceProvider.Login:fail, user is {0}, hasLoginUser is {1}, loginRes is {2}, loginError is {3}, isSuccess is {4}.", user, hasLoginUser, loginRes, loginError, isSuccess);
                }
                else
                {
                    string loginUser = LogHelper.GetOperatorStr(user.UserInfo);
                    UserLogger.RecordEvent(string.Empty, loginUser, Quavito.Hematology.UserLogService.LogType.OtherLog, ResManager.GetStrOrId("IDS_LOGIN_LOGIN"), loginUser + ResManager.GetStrOrId("IDS_SET_LOGIN_SUCCESS_LOG"), LogHelper.GetAccessLevel(user.UserInfo));
                }
            }
        }

        /// <summary>
        /// Order: find the user, refuse if this context already holds one, enforce the admin limit,
        /// TryLogout, Login, then store and subscribe.
        /// </summary>
        public UserReturnType Login(string username, string password, Quavito.Hematology.CommonTypes.LogOnType type)
        {
            if (string.IsNullOrEmpty(username))
            {
                throw new ArgumentNullException("name");
            }
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            ClientServiceProviderContextBase outerClass = this;
            IUserRepository reps = null;
            IUser user = null;
            bool hasLoginUser = false, tryLogout = false, loginRes = false;
            ErrorInfo loginError = ErrorInfo.Ok;
            bool isSuccess = false;
            try
            {
                //获得用户
                reps = RepositoryFactory.GetRepository(typeof(IUser)) as IUserRepository;
                if(reps == null)
                {
                    return UserReturnType.Unknown;
                }
                user = reps.Query(username);
                if(user == null)
                {
                    // An unknown name returns NotExist; unlike AutoLogin, Login never creates
                    // accounts.
                    return UserReturnType.NotExist;
                }

                lock(outerClass)
                {
                    //没有登录过
                    hasLoginUser = this.LoginUser != null;
                    if (hasLoginUser)
                    {
                        return UserReturnType.OnLine;
                    }
                    //admin用户仅能登录一个
                    if(user.UserInfo.Role != Quavito.Hematology.CommonTypes.UserRole.Normal)
                    {
                        if(reps.QueryAll().Any(n => n != user && n.UserStatus == Quavito.Hematology.CommonTypes.UserStatus.LogOn && n.UserInfo.Role != Quavito.Hematology.CommonTypes.UserRole.Normal))
                        {
                            return UserReturnType.OneAdminAbove;
                        }
                    }
                    //切换到本账户
                    tryLogout = user.TryLogout(password);
                    loginError = ErrorService.Instance.LastError;
                    if (!tryLogout)
                    {
                        // UserReloginDeny maps to OnLine, InvalidUserPassword maps to
                        // InternalPassword, and any other error maps to Unknown.
                        return loginError.Code == ErrorCode.UserReloginDeny ? UserReturnType.OnLine
                            : loginError.Code == ErrorCode.InvalidUserPassword ? UserReturnType.InternalPassword : UserReturnType.Unknown;
                    }
                    //登录
                    loginRes = user.Login(password, type);
                    loginError = ErrorService.Instance.LastError;
                    if (!loginRes)
                    {
                        return loginError.Code == ErrorCode.UserReloginDeny ? UserReturnType.OnLine
                            : loginError.Code == ErrorCode.InvalidUserPassword ? UserReturnType.InternalPassword : UserReturnType.Unknown;
                    }
                    //保存
                    this.LoginUser = user;
                    user.UserLogOff += new EventHandler(this.OnUserLogOff);
                    isSuccess = true;
                    return UserReturnType.Succeed;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    // The password is never written to the trace; a fixed mask stands in its
                    // place.
                    TraceLogger.RecordInfo("UserLoginServiceProvider.Login:fail, username is {0}, password is {1}, reps is {2}, user is {3}, hasLoginUser is {4}, tryLogout is {5}, loginRes is {6}, loginError is {7}, isSuccess is {8}.", username, "******", reps, user, hasLoginUser, tryLogout, loginRes, loginError, isSuccess);
                }
                else
                {
                    string loginUser = LogHelper.GetOperatorStr(user.UserInfo);
                    UserLogger.RecordEvent(string.Empty, loginUser, Quavito.Hematology.UserLogService.LogType.OtherLog, ResManager.GetStrOrId("IDS_LOGIN_LOGIN"), loginUser + ResManager.GetStrOrId("IDS_SET_LOGIN_SUCCESS_LOG"), LogHelper.GetAccessLevel(user.UserInfo));
                }
            }
        }

        /// <summary>
        /// Checks a password against the stored user without touching this context's logon state
        /// and without taking the instance lock.
        /// </summary>
        public UserReturnType ValidateUser(string username, string password)
        {
            if (string.IsNullOrEmpty(username))
            {
                throw new ArgumentNullException("name");
            }
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            IUserRepository reps = null;
            IUser user = null;
            bool isSuccess = false;
            UserReturnType ret = UserReturnType.Unknown;
            bool validateRes = false;
            ErrorInfo validateError = ErrorInfo.Ok;
            try
            {
                //获得用户
                reps = RepositoryFactory.GetRepository(typeof(IUser)) as IUserRepository;
                if (reps == null)
                {
                    return ret = UserReturnType.Unknown;
                }
                user = reps.Query(username);
                if (user == null)
                {
                    return ret = UserReturnType.NotExist;
                }

                validateRes = user.Validate(password);
                validateError = ErrorService.Instance.LastError;
                if (!validateRes)
                {
                    // A wrong password returns Unknown, and any other validation error returns
                    // NotExist.
                    ret = validateError.Code == ErrorCode.InvalidUserPassword ? UserReturnType.Unknown : UserReturnType.NotExist;
                }
                else
                {
                    ret = UserReturnType.Succeed;
                }
                return ret;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("UserLoginServiceProvider.ValidateUser:fail, username is {0}, password is {1}, reps is {2}, user is {3}, ret is {4}, validateRes is {5}, validateError is {6}, isSuccess is {7}.", username, "******", reps, user, ret, validateRes, validateError, isSuccess);
                }
            }
        }

        /// <summary>
        /// Reads under userLock only; returns null, and writes a trace line, when no user is held.
        /// </summary>
        public Quavito.Hematology.CommonTypes.UserInfo GetsCurrentLoginUserInfo()
        {
            bool hasLoginUser = false, isSuccess = false;
            try
            {
                lock (this.userLock)
                {
                    hasLoginUser = this.loginUser != null;
                    if (!hasLoginUser)
                    {
                        return null;
                    }
                    isSuccess = true;
                    return this.loginUser.UserInfo;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("UserLoginServiceProvider.GetsCurrentLoginUserInfo:fail, hasLoginUser is {0}, isSuccess is {1}.", hasLoginUser, isSuccess);
                }
            }
        }

        /// <summary>
        /// With no user held it returns Unknown; otherwise it drops the subscription, disposes
        /// services, logs the user out and clears LoginUser.
        /// </summary>
        public UserReturnType Logout()
        {
            ClientServiceProviderContextBase outerClass = this;
            IUser currentUser = null;
            UserReturnType ret = UserReturnType.Unknown;
            bool isSuccess = false;
            try
            {
                lock(outerClass)
                {
                    currentUser = this.LoginUser;
                    if(currentUser == null)
                    {
                        return UserReturnType.Unknown;
                    }
                    // Removed first, so a UserLogOff raised during user.Logout does not reach
                    // OnUserLogOff; a new delegate with the same target and method removes the
                    // earlier one.
                    currentUser.UserLogOff -= new EventHandler(this.OnUserLogOff);
                    // Services are disposed before the user is logged out.
                    ClearServiceProviders(serviceProviders);
                    ret = Logout(currentUser);
                    // Cleared even when user.Logout fails, so the context drops the user either
                    // way while the result is still Unknown.
                    this.LoginUser = null;
                    isSuccess = ret == UserReturnType.Succeed;
                    return ret;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ClientServiceProviderContext.Logout:fail, currentUser is {0}, ret is {1}, isSuccess is {2}.", currentUser, ret, isSuccess);
                }
                else
                {
                    string logoutUser = LogHelper.GetOperatorStr(currentUser.UserInfo);
                    UserLogger.RecordEvent(string.Empty, logoutUser, Quavito.Hematology.UserLogService.LogType.OtherLog, ResManager.GetStrOrId("IDS_LOGOUT"), logoutUser + ResManager.GetStrOrId("IDS_LOGOUT"), LogHelper.GetAccessLevel(currentUser.UserInfo));
                }
            }
        }

        #endregion

        #region Disposed

        public void Dispose()
        {
            this.Dispose(true);
            // Teardown is already done, so the finalizer need not run.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region function

        public void UpdateLastCallTick()
        {
            this.lastCallTick = Environment.TickCount;
        }

        /// <summary>
        /// Returns one cached provider per type for the life of the current logon, creating it on
        /// first request.
        /// </summary>
        public T GetsService<T>()
            where T : class
        {
            ClientServiceProviderContextBase outerClass = this;

            // Returns the context itself before the lock and the disposed check.
            if(typeof(T) == typeof(IUserLoginService))
            {
                return this as T;
            }

            bool isCurrentDisposed = false, isCreateSucceed = false;
            Type type = typeof(T);
            bool tryGetFactoryRes = false;
            Func<ClientServiceProviderContextBase, ServiceProviderBase> factory = null;
            ServiceProviderBase newService = null;
            bool isSuccess = false;
            try
            {
                lock (outerClass)
                {
                    isCurrentDisposed = this.isDisposed;
                    if (isCurrentDisposed)
                    {
                        throw new ObjectDisposedException("ClientServiceContext");
                    }

                    // Example: the first GetsService<IPrintApp>() runs the factory and caches a
                    // PrintApp; a second call returns that same object; after Logout the next call
                    // builds a new one.
                    if (this.serviceProviders.ContainsKey(type))
                    {
                        isSuccess = true;
                        return this.serviceProviders[type] as T;
                    }

                    tryGetFactoryRes = serviceProviderFactories.TryGetValue(type, out factory);
                    // Types missing from the table return null and are traced as failures.
                    if (!tryGetFactoryRes || factory == null)
                    {
                        return default(T);
                    }

                    // The factory runs under the instance lock, so concurrent first requests for
                    // one type create only one service.
                    newService = factory(this);
                    if (newService == null)
                    {
                        return default(T);
                    }
                    this.serviceProviders.Add(type, newService);
                    isSuccess = true;
                    return newService as T;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ClientServiceProviderContext.GetService<T>:fail, isCurrentDisposed is {0}, type is {1}, tryGetFactoryRes is {2}, factory is {3}, newService is {4}, isSuccess is {5}.", isCurrentDisposed, type, tryGetFactoryRes, factory, newService, isSuccess);
                }
            }
        }

        /// <summary>
        /// Explicit dispose and the finalizer run the same teardown; isDisposing is only recorded
        /// in the trace.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            IUser currentLoginUser = null;
            UserReturnType logoutRes = UserReturnType.Unknown;
            bool isSuccess = false;
            try
            {
                // Same lock as outerClass in the other methods.
                lock (this)
                {
                    ClearServiceProviders(this.serviceProviders);
                    currentLoginUser = this.LoginUser;
                    if (currentLoginUser != null)
                    {
                        currentLoginUser.UserLogOff -= new EventHandler(this.OnUserLogOff);
                        logoutRes = Logout(currentLoginUser);
                    }
                    this.LoginUser = null;
                }
                this.isDisposed = true;
                isSuccess = true;
            }
            finally
            {
                // A user still held at dispose time is traced even when the teardown succeeds.
                bool unexpected = currentLoginUser != null;
                if (!isSuccess || unexpected)
                {
                    TraceLogger.RecordInfo("ClientServiceProviderContext.Dispose:fail, isDisposing is {0}, currentLoginUser is {1}, logoutRes is {2}, isSuccess is {3}, unexpected is {4}.", isDisposing, currentLoginUser, logoutRes, isSuccess, unexpected);
                }
            }
        }

        #endregion

        #region 静态方法

        /// <summary>
        /// Each entry builds a service bound to the given context; FileTransferService is keyed by
        /// its concrete class, so callers must request that class.
        /// </summary>
        private static Dictionary<Type, Func<ClientServiceProviderContextBase, ServiceProviderBase>> CreateServiceProviderFactories()
        {
            return new Dictionary<Type, Func<ClientServiceProviderContextBase, ServiceProviderBase>>()
            {
                {typeof(IHistoryAnalyzeService), ((context)=> new HistoryAnalyzeService(context))},
                {typeof(ISampleAppManager), ((context)=> new SampleAppManager(context))},
                {typeof(IUserService), ((context)=> new UserService(context))},
                {typeof(IAnalyzerManagerApp), ((context)=> new AnalyzerManagerApp(context))},
                {typeof(ILisAppManager), ((context)=> new LisAppManager(context))},
                {typeof(IServerConfigService), ((context)=> new ServerConfigServiceProvider(context))},
                {typeof(ISpecialistApp), ((context)=> new SpecialistApp(context))},
                {typeof(FileTransferService), ((context)=> new FileTransferService(context))},
                {typeof(IStatisticApp), ((context)=> new StatisticApp(context))},
                {typeof(ILogApp), ((context)=> new LogApp(context))},
                {typeof(IQCManagementApp), ((context)=> new QCManagementApp(context))},
                {typeof(IHCPApp), ((context)=> new HCPApp(context))},
                {typeof(IGroupQualityManageApp), ((context)=> new GroupQualityManageApp(context))},
                {typeof(IPrintApp), ((context)=> new PrintApp(context))},
                {typeof(IReportExplainApp), ((context) => new ReportExplainApp(context))},
                {typeof(IRefRangeManageApp), ((context) => new RefRangeManageApp(context))},
                {typeof(IConsistencyManagementApp), ((context) => new ConsistencyManagementApp(context))},
                {typeof(ISampleScanImageManageApp), ((context) => new SampleScanImageManageApp(context))},
            };
        }

        /// <summary>
        /// Disposes every provider, then empties the dictionary; clearing after the loop avoids
        /// changing the collection while its keys are enumerated.
        /// </summary>
        private static void ClearServiceProviders(Dictionary<Type, ServiceProviderBase> providers)
        {
            int serviceCount = 0, disposedServiceCount = 0;
            bool isSuccess = false;
            try
            {
                serviceCount = providers.Count;
                foreach (Type type in providers.Keys)
                {
                    // If a Dispose throws, later providers stay undisposed and the dictionary is
                    // not cleared; the trace records how many were disposed.
                    providers[type].Dispose();
                    disposedServiceCount++;
                }
                providers.Clear();
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ClientServiceProviderContext.ClearServiceProviders:fail, providers is {0}, serviceCount is {1}, disposedServiceCount is {2}, isSuccess is {3}.", providers, serviceCount, disposedServiceCount, isSuccess);
                }
            }
        }

        /// <summary>
        /// Turns the user's bool result into Succeed or Unknown; exceptions from user.Logout still
        /// propagate after the trace.
        /// </summary>
        private static UserReturnType Logout(IUser user)
        {
            bool logoutRes = false, isSuccess = false;
            try
            {
                logoutRes = user.Logout();
                if (!logoutRes)
                {
                    return UserReturnType.Unknown;
                }
                isSuccess = true;
                return UserReturnType.Succeed;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ClientServiceProviderContext.Logout:fail, user is {0}, logoutRes is {1}, isSuccess is {2}.", user, logoutRes, isSuccess);
                }
            }
        }

        #endregion

        #region 事件

        /// <summary>
        /// Handles UserLogOff from the held user; it acts on LoginUser rather than on sender and
        /// does nothing once the context has cleared it.
        /// </summary>
        private void OnUserLogOff(object sender, EventArgs e)
        {
            ClientServiceProviderContextBase outerClass = this;
            IUser loginUser = null;
            lock (outerClass)
            {
                loginUser = this.LoginUser;
                if (loginUser != null)
                {
                    loginUser.UserLogOff -= new EventHandler(this.OnUserLogOff);
                    
                    // User.Logout is not called here; only services and the held user are dropped.
                    ClearServiceProviders(serviceProviders);
                    this.LoginUser = null;

                    TraceLogger.RecordInfo("ClientServiceProviderContextBase.OnUserLogOff:user is {0}.", loginUser);
                }
            }
        }

        #endregion
    }
}
