/*
 * Gives the application one shared entry point for per-user WBC counter settings, created on first
 * access. Init reads the WbcCounterConfig container through ConfigProvider and subscribes to the
 * user repository's UserDeleted event. Init must run before any getter or update call, because
 * counterConfig stays null until then. Reads, updates and deletion cleanup all lock this instance,
 * and each one logs its outcome in a finally block.
 */
using System;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CoreDomains;

namespace Quavito.Hematology.Applications
{
    public class WbcCounterConfigApp
    {
        private static WbcCounterConfigApp instance;
        private WbcCounterConfig counterConfig;
        private IUserRepository repository;

        private WbcCounterConfigApp()
        {
            repository = (IUserRepository)RepositoryFactory.GetRepository(typeof(IUser));
        }
        /// <summary>
        /// 获取WbcCounterConfig的唯一实例
        /// </summary>
        public static WbcCounterConfigApp Instance
        {
            get
            {
                if (instance == null)
                {
                    // The instance is created the first time Instance is read.
                    instance = new WbcCounterConfigApp();
                }
                return instance;
            }
        }

        /// <summary>
        /// 初始化
        /// 2012-06-28
        /// </summary>
        public bool Init()
        {
            try
            {
                counterConfig = ConfigProvider.ReadConfig<WbcCounterConfig>();

                RegisterEvent();
                // Init returns true or throws; it never returns false.
                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("WbcCounterConfigApp.Init:finished.");
            }
        }

        /// <summary>
        /// 反初始化
        /// 2012-06-28
        /// </summary>
        public bool Uninit()
        {
            try
            {
                UnRegisterEvent();

                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("WbcCounterConfigApp.Uninit:finished.");
            }
        }

        /// <summary>
        /// 获取用户的WBC_COUNTER的配置
        /// 2012-06-19
        /// </summary>
        public UserWbcCounterConfig GetWbcCounterConfig(string user)
        {
            if (String.IsNullOrEmpty(user))
            {
                throw new ArgumentNullException("user");
            }

            try
            {
                // This is the same lock that UpdateWbcCounterConfig and OnUserDeleted take, so a
                // read never overlaps a change.
                lock (this)
                {
                    // The container returns a clone, or a default config for an unknown user, so
                    // the caller may change the result freely.
                    return counterConfig[user];
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(String.Format("WbcCounterConfigApp.GetWbcCounterConfig: user is {0}", user));
            }
        }

        /// <summary>
        /// 保存用户WBC_COUNTER配置
        /// 2012-06-19
        /// </summary>
        public bool UpdateWbcCounterConfig(string user, UserWbcCounterConfig config)
        {
            if (String.IsNullOrEmpty(user))
            {
                throw new ArgumentNullException("user");
            }

            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            bool updateRet1 = false;
            bool updateRet2 = false;
            try
            {
                lock (this)
                {
                    // The container stores a clone and, as shown, always returns true.
                    updateRet1 = counterConfig.UpdateUserWbcCounterConfig(user, config);
                    updateRet2 = counterConfig.UpdateConfig(false);

                    // This is true only when the in-memory update and the container's
                    // UpdateConfig(false) call both succeed.
                    return (updateRet1 && updateRet2);
                }
            }
            finally
            {
                // Both flags are logged even if an exception cut the update short, in which case
                // they stay false.
                GenericLogger<TraceLogger>.RecordInfo(String.Format("WbcCounterConfigApp.UpdateWbcCounterConfig: user is {0}, updateRet1 is {1}, updateRet2 is {2}", user, updateRet1, updateRet2));
            }
        }

        /// <summary>
        /// 注册事件
        /// 2012-06-28
        /// </summary>
        private void RegisterEvent()
        {
            repository.UserDeleted += new EventHandler<UserEventArgs>(OnUserDeleted);
        }

        /// <summary>
        /// 注销事件
        /// 2012-06-28
        /// </summary>
        private void UnRegisterEvent()
        {
            repository.UserDeleted -= new EventHandler<UserEventArgs>(OnUserDeleted);
        }

        /// <summary>
        /// 用户删除事件
        /// 2012-06-28
        /// </summary>
        void OnUserDeleted(object sender, UserEventArgs e)
        {
            // The event's Identifier is used as the key for the settings to drop.
            string user = e.Identifier;
            bool deleteRet = false;
            bool updateRet = false;

            try
            {
                lock (this)
                {
                    deleteRet = counterConfig.DeleteUserWbcCounterConfig(user);
                    // UpdateConfig(false) is called on the container right after the entry is
                    // removed, the same call UpdateWbcCounterConfig makes after storing a config.
                    updateRet = counterConfig.UpdateConfig(false);
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(String.Format("WbcCounterConfigApp.OnUserDeleted: User is {0}, deleteRet is {1}, updateRet is {2}.", user, deleteRet, updateRet));
            }
        }
    }
}
