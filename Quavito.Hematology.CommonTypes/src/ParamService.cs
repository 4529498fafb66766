/*
 * Keeps a process-wide cache that maps parameter names to their units, built from the
 * blood-routine unit configuration and the A1C parameter configuration. Init must run before
 * Instance returns anything but null; it creates the singleton and fills the cache from the config
 * passed in. Readers take a lock on the instance and return the cached dictionary. After
 * RegisterEvent, OnConfigUpdated rebuilds the cache whenever either config type changes and swaps
 * it in under the same lock. The other public methods read or write the two config objects through
 * ConfigProvider and log when that fails.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// 描述：实验室参数服务类，包括：获取参数单位等...
    ///       注：目前只封装了用户设置的现有结果参数单位的服务
    /// </summary>
    public class ParamService
    {
        #region 构造函数

        /// <summary>
        /// Private, so the only instance is the one Init creates.
        /// </summary>
        private ParamService()
        {
        }

        public static ParamService Instance
        {
            // Returns null until Init has run at least once.
            get { return instance; }
        }

        /// <summary>
        /// A null config throws ArgumentNullException before anything changes. A second call keeps
        /// the existing instance but rebuilds the static unit cache from the new config.
        /// </summary>
        public static void Init(CurrentParamUnitConfig srcUnitConfig)
        {
            if (srcUnitConfig == null)
            {
                throw new ArgumentNullException();
            }
            if (instance == null)
            {
                instance = new ParamService();
            }

            allParamUnits = CreateCurrentAllParamsUnit(srcUnitConfig);
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// Returns the names of A1C parameters whose IsDisplay flag is set, in config order.
        /// Returns an empty list when no config can be read. A non-critical exception is logged and
        /// also gives an empty list. One that ExceptionHelper judges critical is logged and
        /// rethrown.
        /// </summary>
        public List<string> GetA1CDisplayParameters()
        {
            try
            {
                A1cParamConfig a1cParamCfg = GetA1cParamConfig();
                if (a1cParamCfg == null) return new List<string>();

                return a1cParamCfg.CurParamConfig.Where(p => p.IsDisplay).Select(p => p.ParamName).ToList();
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex)) { throw; }

                return new List<string>();
            }
        }

        /// <summary>
        /// Returns the cached dictionary itself, not a copy. A rebuild replaces the reference, so a
        /// caller still holding an earlier result keeps the old units. The lock is held only while
        /// the reference is read.
        /// </summary>
        public Dictionary<string, string> GetCurrentAllParamsUnit()
        {
            bool isLocked = false;
            Dictionary<string, string> paramUnits = null;
            try
            {
                // isLocked is set only after Enter returns, so finally releases only a lock that
                // was actually taken.
                Monitor.Enter(this);
                isLocked = true;

                paramUnits = allParamUnits;
            }
            finally
            {
                if (isLocked) { Monitor.Exit(this); }
            }
            return paramUnits;
        }

        public string GetCurrentParamUnit(string paramName)
        {
            bool isLocked = false;
            string paramUnit = null;
            try
            {
                Monitor.Enter(this);
                isLocked = true;

                // An unknown name gives null. A null paramName makes ContainsKey throw
                // ArgumentNullException, and the lock is still released by finally.
                paramUnit = allParamUnits.ContainsKey(paramName) ? allParamUnits[paramName] : null;
            }
            finally
            {
                if (isLocked) { Monitor.Exit(this); }
            }
            return paramUnit;
        }

        /// <summary>
        /// 获取A1C参数配置
        /// </summary>
        public static A1cParamConfig GetA1cParamConfig()
        {
            // There is no catch, so an exception from ReadConfig reaches the caller. The finally
            // block still logs it, because isSuccess is false. A null result is logged in the same
            // way.
            A1cParamConfig cfg = null;
            bool isSuccess = false;
            try
            {
                cfg = ConfigProvider.ReadConfig<A1cParamConfig>();
                if (cfg == null)
                {
                    return null;
                }

                isSuccess = true;

                return cfg;
            }
            finally
            {
                //失败记录日志
                if (!isSuccess) GenericLogger<TraceLogger>.RecordInfo("ParamService.GetA1cParamConfig:fail, cfg is {0}, isSuccess is {1}.", cfg, isSuccess);
            }
        }

        /// <summary>
        /// 设置A1C参数配置
        /// </summary>
        public bool SetA1cParamConfig(A1cParamConfig config)
        {
            // Returns true only when config is non-null and UpdateConfig reports success. Every
            // false result is logged from finally. The message's isSuccess value is ret, the final
            // result.
            bool ret = false;
            bool isSuccess = false;
            try
            {
                if (config == null)
                {
                    return false;
                }

                isSuccess = config.UpdateConfig(false);
                if (!isSuccess)
                {
                    return false;
                }

                ret = true;

                return ret;
            }
            finally
            {
                //失败记录日志
                if (!ret) GenericLogger<TraceLogger>.RecordInfo("ParamService.SetA1cParamConfig:fail, cfg is {0}, isSuccess is {1}.", config, ret);
            }
        }


        /// <summary>
        /// Same read-and-log pattern as GetA1cParamConfig, applied to the blood-routine unit
        /// config.
        /// </summary>
        public CurrentParamUnitConfig GetBloodRoutineReportUnitConfig()
        {
            CurrentParamUnitConfig cfg = null;
            bool isSuccess = false;
            try
            {
                cfg = ConfigProvider.ReadConfig<CurrentParamUnitConfig>();
                if (cfg == null)
                {
                    return null;
                }

                isSuccess = true;

                return cfg;
            }
            finally
            {
                //失败记录日志
                if (!isSuccess) GenericLogger<TraceLogger>.RecordInfo("ParamService.GetBloodRoutineReportUnitConfig:fail, cfg is {0}, isSuccess is {1}.", cfg, isSuccess);
            }
        }

        /// <summary>
        /// Same validate-update-log pattern as SetA1cParamConfig, applied to the blood-routine unit
        /// config.
        /// </summary>
        public bool SetBloodRoutineReportUnitConfig(CurrentParamUnitConfig config)
        {
            bool ret = false;
            bool isSuccess = false;
            try
            {
                if (config == null)
                {
                    return false;
                }

                isSuccess = config.UpdateConfig(false);
                if (!isSuccess)
                {
                    return false;
                }

                ret = true;

                return ret;
            }
            finally
            {
                //失败记录日志
                if (!ret) GenericLogger<TraceLogger>.RecordInfo("ParamService.SetBloodRoutineReportUnitConfig:fail, cfg is {0}, isSuccess is {1}.", config, ret);
            }
        }

        #endregion

        #region 事件注册

        /// <summary>
        /// Subscribes to the static ConfigUpdated event. Calling this twice runs the handler twice
        /// per update, and each UnRegisterEvent call removes one subscription.
        /// </summary>
        public void RegisterEvent()
        {
            ConfigProvider.ConfigUpdated += this.OnConfigUpdated;
        }

        public void UnRegisterEvent()
        {
            ConfigProvider.ConfigUpdated -= this.OnConfigUpdated;
        }

        #endregion

        #region 私有辅助方法

        /// <summary>
        /// Starts from an empty map. If the blood-routine config names a predefined unit suit, that
        /// suit's dictionary from ParaNameWords.ParamDefaultUnitSuit is used. Otherwise all
        /// CustomParamUnits groups are flattened into one map. The A1C units are then appended,
        /// e.g. {WBC: suit unit} plus A1C {HbA1c: %} gives both entries. A name repeated across
        /// custom groups, or between blood-routine and A1C units, makes ToDictionary throw
        /// ArgumentException; that is caught, logged and turns the whole result into an empty map.
        /// </summary>
        private static Dictionary<string, string> CreateCurrentAllParamsUnit(CurrentParamUnitConfig bloodRoutineUnitConfig)
        {
            Dictionary<string, string> allParamsUnit = new Dictionary<string, string>();

            Dictionary<UnitSuitType, Dictionary<string, string>> defaultParamUnits = ParaNameWords.ParamDefaultUnitSuit.ToDictionary(p => p.Key, p => p.Value);
            try
            {
                //加载血常规单位
                if (bloodRoutineUnitConfig != null)
                {
                    UnitSuitType curUnitSuit = bloodRoutineUnitConfig.CurUnitSuitCfg;
                    allParamsUnit = defaultParamUnits.ContainsKey(curUnitSuit) ? defaultParamUnits[curUnitSuit] : bloodRoutineUnitConfig.CustomParamUnits.SelectMany(i => i.Value).ToDictionary(p => p.Key, p => p.Value);
                }

                //加载A1C单位
                A1cParamConfig a1cParamCfg = GetA1cParamConfig();
                // When no A1C config exists, the chosen map is returned as is; for a predefined
                // suit that is the suit's own dictionary instance.
                allParamsUnit = a1cParamCfg == null ? allParamsUnit : allParamsUnit.Concat(a1cParamCfg.CurParamConfig.ToDictionary(p => p.ParamName, p => p.Unit)).ToDictionary(p => p.Key, p=>p.Value);

                return allParamsUnit;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex)) { throw; }
                return new Dictionary<string, string>();
            }
        }

        #endregion

        #region 事件处理

        /// <summary>
        /// Other config types are ignored. The blood-routine config is re-read rather than taken
        /// from e.ConfigData, so an A1C update also picks up the current blood-routine units. The
        /// new map is built before the lock is taken, so readers wait only for the reference swap
        /// and never see a half-built map.
        /// </summary>
        private void OnConfigUpdated(object sender, ConfigEventArgs e)
        {
            if (e.ConfigData is CurrentParamUnitConfig || e.ConfigData is A1cParamConfig)
            {
                CurrentParamUnitConfig bloodRoutineUnitConfig = ConfigProvider.ReadConfig<CurrentParamUnitConfig>();
                Dictionary<string, string> tmpAllParamsUnit = CreateCurrentAllParamsUnit(bloodRoutineUnitConfig);

                bool isLocked = false;
                try
                {
                    Monitor.Enter(this);
                    isLocked = true;

                    allParamUnits = tmpAllParamsUnit;
                }
                finally
                {
                    if (isLocked) { Monitor.Exit(this); }
                }
            }
        }

        #endregion

        #region 成员定义

        /// <summary>
        /// 单例
        /// </summary>
        private static ParamService instance = null;

        /// <summary>
        /// 缓存的所有参数，以便这里所有方法在Config改动时，不用到数据库取数据
        /// </summary>
        private static Dictionary<string, string> allParamUnits = new Dictionary<string, string>();
        #endregion
    }
}
