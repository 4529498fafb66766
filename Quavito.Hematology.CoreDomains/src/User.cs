/*
 * Represents one user account in memory: a stored profile and a status that moves between LogOff,
 * LogOn and Deleted. Every read or write of the profile and status takes a lock on the instance.
 * Login, Logout and TryLogout change the status. The two Validate overloads check a password or a
 * permission without changing it. Once Delete runs, Login, password Validate and TryLogout refuse
 * the user, and nothing shown here restores another status. Only TryLogout raises UserLogOff, and
 * it does so after leaving the lock.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;

    using Quavito.Hematology.Authorization; 
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;

    using AuthUserRole = Quavito.Hematology.Authorization.UserRole;
    using CommonUserRole = Quavito.Hematology.CommonTypes.UserRole;

    /// <summary>
    /// Serves both the common and the authorization IUser. The role is stored as the common type
    /// and translated through rolemap whenever the authorization side reads or writes it.
    /// </summary>
    internal  class User : EntityObjectRoot<string>, IUser, Quavito.Hematology.Authorization.IUser
    {
        /// <summary>
        /// Backing field for the same named event.
        /// </summary>
        private EventHandler userLogOffEventHandler;

        /// <summary>
        /// user role mapping.
        /// key:user role in COMMON map to IUser interface,
        /// value:user role in Authorization.
        /// </summary>
        private static readonly KeyValuePair<CommonUserRole, AuthUserRole>[] rolemap = new[]
        {
            new KeyValuePair<CommonUserRole, AuthUserRole>(CommonUserRole.Develop, AuthUserRole.Develop),
            new KeyValuePair<CommonUserRole, AuthUserRole>(CommonUserRole.Admin, AuthUserRole.Admin),
            new KeyValuePair<CommonUserRole, AuthUserRole>(CommonUserRole.Service, AuthUserRole.Service),
            new KeyValuePair<CommonUserRole, AuthUserRole>(CommonUserRole.Normal, AuthUserRole.Normal),
            new KeyValuePair<CommonUserRole, AuthUserRole>(CommonUserRole.Product, AuthUserRole.Product)
        };

        /// <summary>
        /// Store the userInfomation.
        /// </summary>
        private UserInfo userInfo = new UserInfo();
        /// <summary>
        /// A new user starts logged off. After that, the status changes only inside the methods
        /// below, always under the instance lock.
        /// </summary>
        private UserStatus userStatus = UserStatus.LogOff;
        
        #region event

        /// <summary>
        /// Occurs when the user logoff.
        /// </summary>
        public event EventHandler UserLogOff
        {
            // Lock-free subscribe: combine the new handler with the last one read, and publish the
            // result with CompareExchange only if the field still holds that handler. If another
            // thread changed the field in between, the loop retries with the fresh value, so no
            // subscription is lost.
            add
            {
                EventHandler oldEventHandler;
                EventHandler newEventHandler = this.userLogOffEventHandler;
                do
                {
                    oldEventHandler = newEventHandler;
                    var combinedEventHandler = (EventHandler)Delegate.Combine(oldEventHandler, value);
                    newEventHandler = Interlocked.CompareExchange(
                        ref this.userLogOffEventHandler,
                        combinedEventHandler,
                        oldEventHandler);
                } while (newEventHandler != oldEventHandler);
            }

            // Uses the same retry loop to unsubscribe, applying Delegate.Remove to the last
            // handler read.
            remove
            {
                EventHandler oldEventHandler;
                EventHandler newEventHandler = this.userLogOffEventHandler;
                do
                {
                    oldEventHandler = newEventHandler;
                    var removedEventHandler = (EventHandler)Delegate.Remove(oldEventHandler, value);
                    newEventHandler = Interlocked.CompareExchange(
                        ref this.userLogOffEventHandler,
                        removedEventHandler,
                        oldEventHandler);
                } while (newEventHandler != oldEventHandler);
            }
        }
        #endregion

        /// <summary>
        /// Set by a successful Login and read by TryLogout to decide whether the session may be
        /// ended there. Logout leaves it unchanged.
        /// </summary>
        private LogOnType logOnType;

        /// <summary>
        /// Rejects a null or empty identifier, but only after the base constructor has already
        /// received it.
        /// </summary>
        internal User(string srcIdentifier)
            : base(srcIdentifier)
        {
            if (string.IsNullOrEmpty(srcIdentifier))
            {
                throw new ArgumentNullException("srcIdentifier");
            }
        }

        #region Property

        /// <summary>
        /// Returns what Clone gives for the stored profile rather than the field itself. It reads
        /// under the lock so the profile is not read partway through an Update.
        /// </summary>
        public UserInfo UserInfo
        {
            get
            {
                lock (this)
                {
                    return (UserInfo)this.userInfo.Clone();
                }
            }
        }

        public string Identity
        {
            get
            {
                lock (this)
                {
                    return this.userInfo.Identity;
                }
            }

            set
            {
                lock (this)
                {
                    this.userInfo.Identity = value;
                }
            }
        }

        /// <summary>
        /// Translates the stored common role through rolemap. First throws
        /// InvalidOperationException when there is no matching pair, and the setter behaves the
        /// same for an unmapped authorization role.
        /// </summary>
        public AuthUserRole Role
        {
            get
            {
                lock (this)
                {
                    return (from p in User.rolemap where p.Key == userInfo.Role select p.Value).First();
                }
            }

            set
            {
                lock (this)
                {
                    this.userInfo.Role = (from p in User.rolemap where p.Value == value select p.Key).First();
                }
            }
        }

        public string UserName
        {
            get
            {
                lock (this)
                {
                    return this.userInfo.UserName;
                }
            }

            set
            {
                lock (this)
                {
                    this.userInfo.UserName = value;
                }
            }
        }

        public string Password
        {
            get
            {
                lock (this)
                {
                    return this.userInfo.Password;
                }
            }

            set
            {
                lock (this)
                {
                    this.userInfo.Password = value;
                }
            }
        }

        public UserStatus UserStatus
        {
            get
            {
                lock (this)
                {
                    return this.userStatus;
                }
            }
        }

        /// <summary>
        /// Signature, Comments and LogOnShow return fixed values and discard whatever is assigned
        /// to them.
        /// </summary>
        public object Signature
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        public string Comments
        {
            get
            {
                return string.Empty;
            }

            set
            {
            }
        }

        public bool LogOnShow
        {
            get
            {
                return true;
            }

            set
            {
            }
        }
        #endregion
        #region  public method

        /// <summary>
        /// Reads Identity through its locking getter. The lock is reentrant for the same thread, so
        /// this also works while the lock is already held.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "User(Identity={0})",
                this.Identity);
        }

        /// <summary>
        /// Checks in order: the user is not deleted, a logged-on user may log on again only with
        /// LogOnType.User, and the password matches. Each failure sets its own LastError and
        /// returns false. Success records the type, sets LogOn and sets LastError to Ok.
        /// </summary>
        public bool Login(string password, LogOnType type)
        {
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            // Seeded so the logging in finally has values even if an exception occurs before they
            // are read under the lock.
            var oldStatus = UserStatus.Deleted;
            var oldPassword = string.Empty;
            var isSuccess = false;

            try
            {
                lock (this)
                {
                    oldStatus = this.userStatus;
                    oldPassword = this.userInfo.Password;

                    if (oldStatus == UserStatus.Deleted)
                    {
                        ErrorService.Instance.LastError =
                            new ErrorInfo(ErrorCode.InvalidOperation, null);
                        return false;
                    }

                    // Example: a logged-on user calling Login with LogOnType.User and the right
                    // password passes, and the stored log-on type is overwritten. Any other type
                    // gets UserReloginDeny, even with the right password.
                    if (this.userStatus == UserStatus.LogOn && type != LogOnType.User)
                    {
                        ErrorService.Instance.LastError = new ErrorInfo(ErrorCode.UserReloginDeny, null);
                        return false;
                    }

                    if (password != oldPassword)
                    {
                        ErrorService.Instance.LastError = new ErrorInfo(ErrorCode.InvalidUserPassword, null);
                        return false;
                    }

                    this.logOnType = type;
                    this.userStatus = UserStatus.LogOn;                   
                    ErrorService.Instance.LastError = ErrorInfo.Ok;
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                // Runs after the lock is released on every exit path, including an exception, so
                // each failure is logged once and outside the lock.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "User.Login:fail, this is {0}, currentStatus is {1}, isSuccess is {2}.",
                        this,
                        oldStatus,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Checks the password without changing the status, so it works whether the user is logged
        /// on or off. Only a deleted user or a mismatch fails, each with its own LastError.
        /// </summary>
        public bool Validate(string password)
        {
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            var oldStatus = UserStatus.Deleted;
            var oldPassword = string.Empty;
            var isSuccess = false;

            try
            {
                lock (this)
                {
                    oldStatus = this.userStatus;
                    oldPassword = this.userInfo.Password;
                    if (oldStatus == UserStatus.Deleted)
                    {
                        ErrorService.Instance.LastError =
                            new ErrorInfo(ErrorCode.InvalidOperation, null);
                        return false;
                    }

                    if (password != oldPassword)
                    {
                        ErrorService.Instance.LastError = new ErrorInfo(ErrorCode.InvalidUserPassword, null);
                        return false;
                    }

                    ErrorService.Instance.LastError = ErrorInfo.Ok;
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "User.Validate:fail, this is {0}, currentStatus is {1}, isSuccess is {2}.",
                        this,
                        oldStatus,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Only a logged-on user can log out. Any other status returns false without touching
        /// LastError. Unlike TryLogout, this method checks no password and log-on type and raises
        /// no UserLogOff.
        /// </summary>
        public bool Logout()
        {
            var oldStatus = UserStatus.Deleted;
            var isSuccess = false;

            try
            {
                lock (this)
                {
                    oldStatus = this.userStatus;
                    if (this.userStatus != UserStatus.LogOn)
                    {
                        return false;
                    }

                    this.userStatus = UserStatus.LogOff;           
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "User.Logout:fail, this is {0}, currentStatus is {1}, isSuccess is {2}.",
                        this,
                        oldStatus,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Marks the user deleted from any status and always returns true. Afterwards the
        /// status-changing and password-checking methods refuse the user, and the permission
        /// Validate fails because the user is not logged on.
        /// </summary>
        public bool Delete()
        {
            lock (this)
            {
                this.userStatus = UserStatus.Deleted;
            }

            return true;
        }

        /// <summary>
        /// Replaces the whole profile, including role and password, with what Clone returns for the
        /// argument. Status and log-on type stay as they were.
        /// </summary>
        public bool Update(UserInfo userInfo)
        {
            lock (this)
            {
                if (userInfo == null)
                {
                    throw new ArgumentNullException("userInfo");
                }

                this.userInfo = (UserInfo)userInfo.Clone();
            }

            return true;
        }

        /// <summary>
        /// Returns false without consulting AuthAccess unless the user is logged on. Otherwise it
        /// passes the numeric value of func and this user to AuthAccess.Validate and succeeds only
        /// on AclErrorType.Success. The token is used only in the failure log.
        /// </summary>
        public bool Validate(AuthCode func)
        {
            var oldStatus = UserStatus.LogOff;
            AccessToken token = null;
            AclErrorType resolveResult = AclErrorType.InvalidUserId;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    oldStatus = this.userStatus;
                    if (oldStatus != UserStatus.LogOn)
                    {
                        return false;
                    }

                    resolveResult = AuthAccess.Validate((int)func, this, out token);
                    if (resolveResult != AclErrorType.Success)
                    {
                        return false;
                    }

                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "User.Validate:fail, this is {0}, func is {1}, curState is {2}, token is {3}, error is {4}, isSuccess is {5}.",
                        this,
                        func,
                        oldStatus,
                        token,
                        resolveResult,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Ends a session on the user's behalf. A deleted user is refused, a user not logged on
        /// counts as success, and a wrong password fails. A session opened with LogOnType.User is
        /// refused with UserReloginDeny. Otherwise the status becomes LogOff and UserLogOff is
        /// raised.
        /// </summary>
        public bool TryLogout(string password)
        {
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            UserStatus oldStatus = UserStatus.Deleted;
            var oldType = LogOnType.SysAuto;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    oldStatus = this.userStatus;
                    oldType = this.logOnType;

                    if (oldStatus == UserStatus.Deleted)
                    {
                        ErrorService.Instance.LastError =
                            new ErrorInfo(ErrorCode.InvalidOperation, null);
                        return false;
                    }

                    if (oldStatus != UserStatus.LogOn)
                    {
                        // Already logged off, return true.
                        isSuccess = true;
                        // This path leaves LastError unchanged and raises no UserLogOff event.
                        return true;
                    }

                    if (password != this.userInfo.Password)
                    {
                        ErrorService.Instance.LastError = new ErrorInfo(ErrorCode.InvalidUserPassword, null);
                        return false;
                    }

                    // Checked after the password, so a wrong password on a User-type session
                    // reports InvalidUserPassword, not UserReloginDeny.
                    if (oldType == LogOnType.User)
                    {
                        ErrorService.Instance.LastError = new ErrorInfo(ErrorCode.UserReloginDeny, null);
                        return false;
                    }

                    // The event is raised only after this block leaves the lock, so handlers run
                    // without the instance lock and do not hold up other callers of this user.
                    this.userStatus = UserStatus.LogOff;
                    isSuccess = true;
                }

                // Notify this user is logged off.
                DelegateHelper.RaiseEvent(this.userLogOffEventHandler, this);

                return true;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "User.TryLogout:fail, this is {0}, currentStatus is {1}, type is {2}, isSuccess is {3}.",
                        this,
                        oldStatus,
                        oldType,
                        isSuccess);
                }
            }
        }
        #endregion
    }
}
