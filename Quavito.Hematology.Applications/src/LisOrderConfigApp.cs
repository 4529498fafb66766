/*
 * Holds the current LIS order configuration in memory and keeps it in step with the config
 * provider. Init reads the configuration, throws ArgumentNullException when none is found, and
 * then subscribes to config updates; Uninit removes that subscription. On each update that carries
 * a LisOrderConfig, it reloads the configuration and has LisOrderKeepDayService refresh the order
 * keep days.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Applications
{
    public class LisOrderConfigApp
    {
        /// <summary>
        /// Created on first access through Instance.
        /// </summary>
        private static LisOrderConfigApp instance;
        private LisOrderConfig lisOrderConfig;

        public static LisOrderConfigApp Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LisOrderConfigApp();
                }
                return instance;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public Boolean Init()
        {
            try
            {
                LisOrderConfig cfg = ConfigProvider.ReadConfig<LisOrderConfig>();

                if (null == cfg)
                {
                    // Leaves Init to reach the caller, so no event is registered. The finally
                    // still writes the trace line.
                    throw new ArgumentNullException("cfg");
                }

                lisOrderConfig = cfg;
                RegisterEvent();


                return true;
            }
            finally
            {
				GenericLogger<TraceLogger>.RecordInfo("LisOrderConfigApp.Init:finished.");
            }
        }

        /// <summary>
        /// 反初始化
        /// </summary>
        public Boolean Uninit()
        {
            try
            {
                UnRegisterEvent();

                return true;
            }
            finally
            {
				GenericLogger<TraceLogger>.RecordInfo("LisOrderConfigApp.Uninit:finished.");
            }
        }

        private void RegisterEvent()
        {
            ConfigProvider.ConfigUpdated += new EventHandler<ConfigEventArgs>(this.OnConfigUpdated);
        }

        private void UnRegisterEvent()
        {
            // A new delegate for the same method and target compares equal to the one added, so
            // this removes the handler that RegisterEvent added.
            ConfigProvider.ConfigUpdated -= new EventHandler<ConfigEventArgs>(this.OnConfigUpdated);
        }

        private void OnConfigUpdated(object sender, ConfigEventArgs e)
        {
            LisOrderConfig lisOrderConfig = e.ConfigData as LisOrderConfig;

            // Updates for other configuration types are ignored.
            if (lisOrderConfig != null)
            {
                lock (this)
                {
                    // The value is read again from the provider instead of being taken from the
                    // event data.
                    this.lisOrderConfig = ConfigProvider.ReadConfig<LisOrderConfig>();
                }

                GenericLogger<TraceLogger>.RecordInfo("LisOrderConfigApp.OnConfigUpdated: DaysToKeepOrder = {0}.",
                    this.lisOrderConfig.DaysToKeepOrder);

                LisOrderKeepDayService.Instance.RefreshLisOrderKeepDay();
            }
        }
    }
}
