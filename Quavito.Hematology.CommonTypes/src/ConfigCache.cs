/*
 * Keeps one configuration object per exact config type. Each is built through ConfigProvider.New
 * on the first GetConfig call for that type and reused after that. Initialize subscribes to
 * ConfigProvider.ConfigUpdated. Each update drops the entry for the updated object's runtime type,
 * so the next GetConfig builds it again, and CacheChanged is raised only when an entry was
 * actually dropped. All dictionary access is serialised by locking the singleton.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.CommonTypes
{
    public class ConfigCache
    {
        #region Private Data
        private static ConfigCache instance = new ConfigCache();
        private Dictionary<Type, Object> internalCache = new Dictionary<Type, object>();
        #endregion

        #region Construction/Destruction
        private ConfigCache() { }
        #endregion

        #region Public Methods
        public event EventHandler<ConfigEventArgs> CacheChanged;

        public static ConfigCache Instance
        {
            get
            {
                return instance;
            }
        }

        public void Initialize()
        {
            RegisterConfigEvents();
        }

        public void Uninitialize()
        {
            UnregisterConfigEvents();
        }

        public TConfig GetConfig<TConfig>()
           where TConfig : BaseConfigData
        {
            // The check and the fill happen under one lock, so concurrent first calls for the same
            // type all receive the same cached instance.
            lock (this)
            {
                Type cfgType = typeof(TConfig);

                if (internalCache.ContainsKey(cfgType))
                {
                    return (TConfig)internalCache[cfgType];
                }

                TConfig newConfig = ConfigProvider.New<TConfig>();
                internalCache[cfgType] = newConfig;

                return newConfig;
            }
        }

        public bool UpdateCache(Type cfgType)
        {
            if (cfgType == null)
            {
                return false;
            }
            lock (this)
            {
                return internalCache.Remove(cfgType);
            }
        }
        #endregion

        #region Private Methods
        private void RegisterConfigEvents()
        {
            // Removing the handler first means repeated Initialize calls leave a single
            // subscription, because removing a handler that was never added does nothing.
            UnregisterConfigEvents();
            ConfigProvider.ConfigUpdated += OnConfigUpdated;
        }

        private void UnregisterConfigEvents()
        {
            ConfigProvider.ConfigUpdated -= OnConfigUpdated;
        }

        private void OnConfigUpdated(object sender, ConfigEventArgs e)
        {
            Type cfgType = e == null || e.ConfigData == null ? null : e.ConfigData.GetType();
            bool ret = UpdateCache(cfgType);
            // A null argument, a null ConfigData, or a runtime type never cached through GetConfig
            // gives false here, so no CacheChanged is raised.
            if (!ret)
            {
                return;
            }

            DelegateHelper.RaiseEvent(CacheChanged, this, e);
        }
        #endregion
    }
}
