/*
 * Base class for the service providers. It requires a client context at construction and exposes
 * that context, the shared Licence instance and helpers for the logged-in user's name, identity
 * and object. Disposal follows the standard pattern: Dispose() calls Dispose(true) and suppresses
 * finalization, while the finalizer calls Dispose(false). The base Dispose(bool) only sets the
 * IsDisposed flag.
 */
using System;
using System.ServiceModel;
using System.Linq.Expressions;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Repositories;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.ServiceObservation;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 服务层抽象父类
    /// </summary>
    internal class ServiceProviderBase : IDisposable
    {
        private bool isDisposed = false;
        private ClientServiceProviderContextBase context;

        #region 构造和析构
        public ServiceProviderBase(ClientServiceProviderContextBase srcContext)
        {
            // The private field is assigned only here, so after this check the context is never
            // null for the provider's lifetime.
            if (srcContext == null)
            {
                throw new ArgumentNullException("srcContext");
            }
            this.context = srcContext;
        }

        /// <summary>
        /// Runs only when Dispose() was not called, because Dispose() removes the object from the
        /// finalization queue.
        /// </summary>
        ~ServiceProviderBase()
        {
            this.Dispose(false);
        }
        #endregion

        #region 公共属性
        /// <summary>
        /// 读取一个值，该值指示此实例是否已被释放。
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                return isDisposed;
            }
        }

        /// <summary>
        /// 返回操作使用的上下文信息。
        /// </summary>
        public ClientServiceProviderContextBase Context
        {
            get { return this.context; }
        }

        /// <summary>
        /// 返回服务端Licence管理对象
        /// </summary>
        public Licence Licence
        {
            get
            {
                // Every provider returns the same process-wide instance, not one of its own.
                return Licence.Instance;
            }
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 使用此类来释放资源。
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region 受保护的虚方法
        /// <summary>
        /// 使用此类来释放资源。
        /// <param name="isDisposing">获取一个表示是否应释放资源的布尔值。true 表示应释放；否则false。</param>
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            // The base only marks the flag, so an override that does not call the base leaves
            // IsDisposed false.
            isDisposed = true;
        }

        /// <summary>
        /// 获取当前用户名
        /// </summary>
        protected virtual string GetsCurrentLoginUserName()
        {
            if (this.context != null)
            {
                if (this.context.LoginUser != null)
                {
                    // Returns an empty string rather than null when no user is logged in.
                    return this.context.LoginUser.UserInfo.UserName;
                }
                else
                {
                    return string.Empty;
                }
            }
            return string.Empty;
        }

        protected virtual string GetsCurrentLoginUserId()
        {
            if (this.context != null)
            {
                if (this.context.LoginUser != null)
                {
                    // Returns the identity of the logged-in user, or an empty string when there is
                    // none.
                    return this.context.LoginUser.UserInfo.Identity;
                }
                else
                {
                    return string.Empty;
                }
            }
            return string.Empty;
        }

        protected virtual IUser GetsCurrentLoginUser()
        {
            if (this.context != null)
            {
                // Unlike the name and identity helpers, this returns null when no user is logged
                // in.
                return this.context.LoginUser;
            }
            return null;
        }
        #endregion
    }
}
