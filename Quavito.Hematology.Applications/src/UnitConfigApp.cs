/*
 * Holds the current unit configuration for blood-routine parameters and answers unit lookups from
 * it. Init reads the language from EnvironmentConfig, builds the CurrentParamUnitConfig,
 * subscribes to config updates, publishes all unit suites to UnitContext and starts ParamService.
 * The getters then merge the built-in default suites with the custom units from that config.
 * UpdateUnitConfig changes the custom units and the active suite and saves them, and
 * OnConfigUpdated reloads the config and republishes UnitContext. After Init, access to unitConfig
 * is made under a lock on the instance.
 */
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 取得当前单位应用
    /// </summary>
    public class UnitConfigApp
    {
        private static UnitConfigApp instance;
        /// <summary>
        /// Null until Init; every getter dereferences it, so calling one before Init throws
        /// NullReferenceException.
        /// </summary>
        private CurrentParamUnitConfig unitConfig;
        /// <summary>
        /// 单例
        /// </summary>
        public static UnitConfigApp Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UnitConfigApp();
                }
                return instance;
            }
        }

        /// <summary>
        /// 初始化管理
        /// </summary>
        public bool Init()
        {
            try
            {
                EnvironmentConfig envCfg = ConfigProvider.ReadConfig<EnvironmentConfig>();
                if (null == envCfg)
                {
                    // A missing environment config aborts Init with ArgumentNullException, and the
                    // finished trace in the finally block still runs.
                    throw new System.ArgumentNullException("cfg");
                }
                // unitConfig must be set before the following steps, since
                // GetAllBloodRoutineParamUnits reads its custom units.
                unitConfig = new CurrentParamUnitConfig(envCfg.CurrLanguage);
                RegisterEvent();
                //初始化单位附加信息
                UnitContext.Instance.AllParamUnits = GetAllBloodRoutineParamUnits();
                //为了处理参数显示排序
                ParamService.Init(unitConfig);
                // Uninit undoes this subscription as well as the one made by RegisterEvent.
                ParamService.Instance.RegisterEvent();                
                return true;
            }
            finally
            {
                TraceLogger.RecordInfo("UnitConfigApp.Init:finished.");
            }
        }
        /// <summary>
        /// 反初始化管理
        /// </summary>
        public bool Uninit()
        {
            try
            {
                UnRegisterEvent();
                //取消
                ParamService.Instance.UnRegisterEvent();                
                return true;
            }
            finally
            {
                TraceLogger.RecordInfo("UnitConfigApp.Uninit:finished.");
            }
        }

        /// <summary>
        /// 得到当前单位配置信息，按检测模式分组
        /// </summary>
        /// <returns></returns>
        public Dictionary<AnalyzeModeGroup, Dictionary<string, string>> GetCurrentParamUnitsGroupByIVDType()
        {
            lock (this)
            {
                Dictionary<string, string> cfg = GetCurrentParamUnits();
                // When there are no current units, an empty dictionary comes back instead of null.
                return null == cfg ? new Dictionary<AnalyzeModeGroup, Dictionary<string, string>>() : UnitSuitInfo.GetParamUnitsGroupByIVDType(cfg);
            }
        }
        /// <summary>
        /// 得到当前单位配置信息
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetCurrentParamUnits()
        {
            lock (this)
            {
                var infos = GetAllBloodRoutineParamUnits();
                // The lock on this is re-entrant, so the nested lock in
                // GetAllBloodRoutineParamUnits does not block; if the active suite is missing from
                // the merged dictionary, the indexer throws KeyNotFoundException.
                return null == infos ? new Dictionary<string, string>() : infos[unitConfig.CurUnitSuitCfg];
            }
        }
        /// <summary>
        /// 得到当前所有单位信息
        /// </summary>
        /// <returns></returns>
        public Dictionary<UnitSuitType, Dictionary<string, string>> GetAllBloodRoutineParamUnits()
        {
            lock (this)
            {
                //取得默认单位
                Dictionary<UnitSuitType, Dictionary<string, string>> units = ParaNameWords.ParamDefaultUnitSuit.ToDictionary(p => p.Key, p => p.Value);
                // ToDictionary creates a new outer dictionary, but the inner per-suite
                // dictionaries are the same objects as in the defaults, so changing one of them
                // changes the defaults too.
                if (null == units)
                {
                    return null;
                }
                //用配置的项目覆盖默认单位
                Dictionary<string, string> cfg = unitConfig.CustomParamUnits.SelectMany(i => i.Value).ToDictionary(p => p.Key, p => p.Value);
                // cfg holds every custom unit flattened from all groups into one name-to-unit
                // dictionary, so a parameter name repeated across groups makes ToDictionary throw
                // ArgumentException; Add throws if the defaults already contain a Custom suite.
                if (cfg != null)
                {                    
                    units.Add(UnitSuitType.Custom, cfg);
                }
                return units;
            }
        }
        /// <summary>  
        /// 得到当前使用的单位配置类型
        /// </summary>
        /// <returns></returns>
        public UnitSuitType GetCurUnitSuitType()
        {
            lock (this)
            {
                // Returns the active suite type from the current config.
                return unitConfig.CurUnitSuitCfg;
            }
        }
        /// <summary>
        /// 更新单位配置
        /// </summary>
        /// <param name="unitSuitInfo">单位配置信息</param>
        /// <returns>是否成功</returns>
        public bool UpdateUnitConfig(UnitSuitInfo unitSuitInfo)
        {
            // cpuc is reassigned to the shared unitConfig inside the lock, so the save below runs
            // on that same object after the lock is released.
            CurrentParamUnitConfig cpuc = new CurrentParamUnitConfig();
            lock (this)
            {
                // Only the argument's Custom suite is used, regrouped by analysis mode; if that
                // suite has no Custom key, the indexer throws KeyNotFoundException.
                Dictionary<AnalyzeModeGroup, Dictionary<string, string>> cfg = UnitSuitInfo.GetParamUnitsGroupByIVDType(unitSuitInfo.AllUnitSuit[UnitSuitType.Custom]);
                // A null grouping is replaced with an empty dictionary, so later reads of
                // CustomParamUnits, such as the flattening in GetAllBloodRoutineParamUnits, never
                // see null.
                unitConfig.CustomParamUnits = cfg ?? new Dictionary<AnalyzeModeGroup, Dictionary<string, string>>();//WhenAdd切换到unit界面检查unitconfigup时null.
                unitConfig.CurUnitSuitCfg = unitSuitInfo.CurUnitSuitType;
                cpuc = unitConfig;
            }
            // Returns whatever UpdateConfig reports for the save.
            return cpuc.UpdateConfig(false);
        }

        private void RegisterEvent()
        {
            ConfigProvider.ConfigUpdated += OnConfigUpdated; ;
        }
        private void UnRegisterEvent()
        {
            ConfigProvider.ConfigUpdated -= OnConfigUpdated;
        }
        private void OnConfigUpdated(object sender, ConfigEventArgs e)
        {
            // Only updates that carry a CurrentParamUnitConfig are handled; all others are
            // ignored.
            if (e.ConfigData as CurrentParamUnitConfig != null)
            {
                lock (this)
                {
                    // The config is read again from ConfigProvider instead of being taken from
                    // e.ConfigData, and UnitContext then gets the rebuilt suites under the same
                    // lock.
                    unitConfig = ConfigProvider.ReadConfig<CurrentParamUnitConfig>();
                    UnitContext.Instance.AllParamUnits = GetAllBloodRoutineParamUnits();
                }
            }
        }
    }
}
