namespace Quavito.Hematology.Applications {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Resources;
    using System.Security.Authentication;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows.Forms;
    using CommonTypes;
    using ConfigService;
    using CoreDomains;
    using Logger;
    using Repositories;
    using UserLogService;
    using Utility;

    /// <summary>
    /// Implements IServerConfigService on top of ServiceProviderBase. Context is what LogHelper
    /// uses to name the operator and access level in each user-operation entry.
    /// GetsCurrentLoginUser supplies the user whose Identifier keys the per-user configs and whose
    /// Validate call gates the permission-checked setters.
    /// </summary>
    internal class ServerConfigServiceProvider : ServiceProviderBase, IServerConfigService {
        /// <summary>
        /// 异常状态提示定义
        /// </summary>
        private Dictionary<QCOutOfControlStatusAction, string> outOfControlStatusAction2StrMap = CollectionAdditory.CreateDictionary<QCOutOfControlStatusAction, string>(
            QCOutOfControlStatusAction.Normal, "IDS_OUTOF_CONTROL_ACTION_IGNORE", 
            QCOutOfControlStatusAction.Warning, "IDS_OUTOF_CONTROL_ACTION_WARNING",
            QCOutOfControlStatusAction.Stop, "IDS_OUTOF_CONTROL_ACTION_STOP"); 
        /// <summary>
        /// 标志显示配置是否发生了改变
        /// </summary>
        private bool isDisplayChanged;
        /// <summary>
        /// Starts with no pending display change and attaches OnConfigUpdated to
        /// ConfigProvider.ConfigUpdated. The handler stays attached until Dispose removes it, so a
        /// provider that is never disposed keeps receiving config events.
        /// </summary>
        public ServerConfigServiceProvider(ClientServiceProviderContextBase srcContext) : base(srcContext) {
            this.isDisplayChanged = false;
            ConfigProvider.ConfigUpdated += this.OnConfigUpdated;
        }

        /// <summary>
        /// 获取直接传送状态
        /// </summary>
        /// <returns>直接传送状态</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "Maybe later")]
        public TransmitInfo QueryDirectTransmitState() {
            // Declared before the try so the finally block can print the config object in the
            // failure trace. isSuccess turns true only on the path that returns a stored value.
            ServerTransmitConfig cfg = null;
            bool isSuccess = false;
            try {
                cfg = ConfigProvider.ReadConfig<ServerTransmitConfig>();
                if (null == cfg) {
                    // A missing config yields a default-constructed TransmitInfo while isSuccess
                    // stays false, so the caller still gets a value and the trace records the
                    // miss.
                    return new TransmitInfo();
                }   
                isSuccess = true;
                return cfg.TransmitInfo;
            } finally {
                // Also runs when ReadConfig throws: isSuccess is still false, so the trace is
                // written before the exception leaves the method.
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.QueryDirectTransmitState:fail, cfg is {0}, isSuccess is {1}.", cfg, isSuccess);
                }
            }
        }

        /// <summary>
        /// 获取直接传送状态
        /// </summary>
        /// <returns>是否支持LIS重连，true，支持，false，不支持</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "Maybe later")]
        public bool QueryIsSupportReConnectLIS() {
            // Same read-or-default pattern as QueryDirectTransmitState, here for
            // SpecificNeedConfig; a missing config reports false, so reconnecting counts as
            // unsupported.
            SpecificNeedConfig cfg = null;
            bool isSuccess = false;
            try {
                cfg = ConfigProvider.ReadConfig<SpecificNeedConfig>();
                if (null == cfg) {
                    return false;
                }
                isSuccess = true;
                return cfg.IsSupportReConnectLIS;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.QueryIsSupportReConnectLIS:fail, cfg is {0}, isSuccess is {1}.", cfg, isSuccess);
                }
            }
        }

        /// <summary>
        /// 获取是否存储默认CRP类型参数
        /// </summary>
        /// <returns>true，支持，false，不支持</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "Maybe later")]
        public bool QueryIsSupportDefaultCrpParam() {
            // Reads SystemAppParamConfig.IsSaveFrCrpDefaultType; a missing config answers false
            // and is traced under the text QueryIsSaveDefaultCrpParam.
            SystemAppParamConfig cfg = null;
            bool isSuccess = false;
            try {
                cfg = ConfigProvider.ReadConfig<SystemAppParamConfig>();
                if (null == cfg) {
                    return false;
                }
                isSuccess = true;
                return cfg.IsSaveFrCrpDefaultType;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.QueryIsSaveDefaultCrpParam:fail, cfg is {0}, isSuccess is {1}.", cfg, isSuccess);
                }
            }
        }

        /// <summary>
        /// 设置直接传送状态
        /// </summary>
        /// <param name="transmitInfo">传送信息</param>
        /// <returns>参数不合法返回false，登录管理员用户不符合权限返回false，配置读取失败，返回false，配置未修改，返回true，配置修改失败，返回false，配置修改成功，返回true</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "Maybe later")]
        public bool SetsDirectTransmitState(TransmitInfo transmitInfo) {
            // Steps run in a fixed order: login user, the AuthCode.SetsServerDirectTransmitState
            // check, config read, comparison, write, then the user-operation entry. Every early
            // return leaves isSuccess false, and the finally trace prints all the locals, so the
            // failing step shows in which of them still hold their initial null or false.
            IUser user = null;
            bool validateRes = false;
            ServerTransmitConfig cfg = null;
            bool updateRes = false;
            bool isSuccess = false;
            try {
                user = GetsCurrentLoginUser();
                if (null == user) {
                    return false;
                }
                // Permission is checked before the config is read, so a user without the right
                // never triggers a read.
                validateRes = user.Validate(AuthCode.SetsServerDirectTransmitState);
                if (!validateRes) {
                    return false;
                }
                cfg = ConfigProvider.ReadConfig<ServerTransmitConfig>();
                if (null == cfg) {
                    return false;
                }
                // When the stored TransmitInfo compares equal to the argument, nothing is written
                // or user-logged, and the method still returns true.
                if (cfg.TransmitInfo != transmitInfo) {
                    cfg.TransmitInfo = transmitInfo;
                    // The assignment changes the config object returned by ReadConfig and
                    // UpdateConfig persists it; a false result ends the method before any
                    // user-operation entry is created.
                    updateRes = cfg.UpdateConfig(false);
                    if (!updateRes) {
                        return false;
                    }

                    // The entry joins four settings as 'label: value' pairs separated by ', '. The
                    // first three booleans are shown as the IDS_OPEN or IDS_CLOSE text, and the
                    // last pair is the occasion text from GetAutoCommOccasionString. For
                    // DirectTransmit true, CommAfterEdit false and CommInvalid false, the first
                    // three pairs read open, close, close.
                    UserLogger.RecordEvent(
                        string.Empty,
                        LogHelper.GetOperatorStr(this.Context),
                        LogType.OtherLog,
                        ResManager.GetStrOrId("IDS_MENU_SYSTEM_SETUP"),
                        ResManager.GetStrOrId("IDS_SET_ENABLE_SAMPLE_DIRECT_COMM") + ": " + (transmitInfo.DirectTransmit ? ResManager.GetStrOrId( "IDS_OPEN") : ResManager.GetStrOrId( "IDS_CLOSE")) + ", "
                        + ResManager.GetStrOrId("IDS_SET_AUTOCOMM_AFTER_MODIFY_RESULT ") + ": " + (transmitInfo.CommAfterEdit ? ResManager.GetStrOrId( "IDS_OPEN") : ResManager.GetStrOrId( "IDS_CLOSE")) + ", "
                        + ResManager.GetStrOrId("IDS_SET_AUTOCOMM_INVALID") + ": " + (transmitInfo.CommInvalid ? ResManager.GetStrOrId( "IDS_OPEN") : ResManager.GetStrOrId( "IDS_CLOSE")) + ", "
                        + ResManager.GetStrOrId("IDS_AUTOCOMM_OCCASION") + ": " + GetAutoCommOccasionString(transmitInfo.AutoCommOccasion),
                        LogHelper.GetAccessLevel(this.Context));
                }
                
                // Reached both after a successful write and when the value was unchanged.
                isSuccess = true;
                return true;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.SetsDirectTransmitState:fail, transmitInfo is {0}, user is {1}, validateRes is {2}, cfg is {3}, updateRes is {4}, isSuccess is {5}.", transmitInfo, user, validateRes, cfg, updateRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// 取得结果浏览典的历史天数
        /// </summary>
        /// <returns>结果浏览典的历史天数</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "Maybe later")]
        public int QueryVisitTimeRange() {
            // Reads VisitConfig.HistoryRange; when the config is missing the method returns the
            // fixed value 90 and traces the miss.
            VisitConfig cfg = null;
            bool isSuccess = false;
            try {
                cfg = ConfigProvider.ReadConfig<VisitConfig>();
                if (null == cfg) {
                    return 90;
                }
                isSuccess = true;
                return cfg.HistoryRange;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.QueryVisitTimeRange:fail, cfg is {0}, isSuccess is {1}.", cfg, isSuccess);
                }
            }
        }

        /// <summary>
        /// 设置结果浏览典的历史天数
        /// </summary>
        /// <param name="days">历史天数</param>
        /// <returns>参数不合法返回false，登录管理员用户不符合权限返回false，配置读取失败，返回false，配置未修改，返回true，配置修改失败，返回false，配置修改成功，返回true</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "Maybe later")]
        public bool SetVisitTimeRange(int days) {
            // Unlike the neighbouring setters, this one writes without comparing against the old
            // value, so each successful call rewrites VisitConfig and adds a user-operation entry.
            // The required right is AuthCode.OtherSet.
            IUser user = null;
            bool validateRes = false;
            VisitConfig cfg = null;
            bool updateRes = false;
            bool isSuccess = false;
            try {
                user = GetsCurrentLoginUser();
                if (null == user) {
                    return false;
                }
                validateRes = user.Validate(AuthCode.OtherSet);
                if (!validateRes) {
                    return false;
                }
                cfg = ConfigProvider.ReadConfig<VisitConfig>();
                if (null == cfg) {
                    return false;
                }
                // days is stored as given; nothing here checks its range, so zero or negative
                // values reach UpdateConfig unchanged.
                cfg.HistoryRange = days;
                updateRes = cfg.UpdateConfig(false);
                if (!updateRes) {
                    return false;
                }
                isSuccess = true;
                return true;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.SetVisitTimeRange:fail, days is {0}, user is {1}, validateRes is {2}, cfg is {3}, updateRes is {4}, isSuccess is {5}.", days, user, validateRes, cfg, updateRes, isSuccess);
                } else {
                    UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
                        ResManager.GetStrOrId("IDS_MENU_SYSTEM_SETUP"), string.Format(ResManager.GetStrOrId("IDS_TABVIEW_SETFIRSTDAY_SAMPLE_LOG"), days), LogHelper.GetAccessLevel(Context));
                }
            }
        }

        /// <summary>
        /// 取得自动传送方式
        /// </summary>
        /// <returns>自动传送方式</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "Maybe later")]
        public AutoCommType QuerySampleAutoCommType() {
            // A missing SampleManagementConfig yields the
            // SampleManagementConfig.DefaultCommAfterAudit constant instead of a stored choice,
            // and the miss is traced.
            SampleManagementConfig cfg = null;
            bool isSuccess = false;
            try {
                cfg = ConfigProvider.ReadConfig<SampleManagementConfig>();
                if (null == cfg) {
                    return SampleManagementConfig.DefaultCommAfterAudit;
                } else {
                    isSuccess = true;
                    return cfg.SampleAutoCommType;
                }
            }finally{
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.QuerySampleAutoCommType:fail, cfg is {0}, isSuccess is {1}.", cfg, isSuccess);
                }
            }
        }

        /// <summary>
        /// 更新自动传送方式
        /// </summary>
        /// <param name="SampleAutoCommType">自动传送方式</param>
        /// <returns>参数不合法返回false，登录管理员用户不符合权限返回false，配置读取失败，返回false，配置未修改，返回true，配置修改失败，返回false，配置修改成功，返回true</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "Maybe later")]
        public bool SetSampleAutoCommType(AutoCommType SampleAutoCommType) {
            // Same guarded sequence as SetsDirectTransmitState, with
            // AuthCode.SetSampleAnlayzeConfig as the required right; an unchanged value returns
            // true without writing.
            IUser user = null;
            bool validateRes = false;
            SampleManagementConfig cfg = null;
            bool updateRes = false;
            bool isSuccess = false;
            try {
                user = GetsCurrentLoginUser();
                if (null == user) {
                    return false;
                }
                validateRes = user.Validate(AuthCode.SetSampleAnlayzeConfig);
                if (!validateRes) {
                    return false;
                }
                cfg = ConfigProvider.ReadConfig<SampleManagementConfig>();
                if (null == cfg) {
                    return false;
                }
                if (cfg.SampleAutoCommType != SampleAutoCommType) {
                    cfg.SampleAutoCommType = SampleAutoCommType;
                    updateRes = cfg.UpdateConfig(false);
                    if (!updateRes) {
                        return false;
                    }

                    // The message takes one of three shapes. AutoCommClosed gives the label, then
                    // ': ' and the close text. AutoCommWithoutAudit gives the label, the
                    // IDS_AUTO_COMM_WITHOUT_AUDIT text in parentheses, then ': ' and the open
                    // text. Any other value puts the IDS_SCAN_EXPORT_AUDITED text inside the
                    // parentheses instead.
                    UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
						ResManager.GetStrOrId("IDS_MENU_SYSTEM_SETUP"), 
                        ResManager.GetStrOrId("IDS_SAMPLE_REPORT_AUTO_COMM") 
                            + ((SampleAutoCommType != AutoCommType.AutoCommClosed) ? 
                        "(" + (SampleAutoCommType == AutoCommType.AutoCommWithoutAudit ? ResManager.GetStrOrId("IDS_AUTO_COMM_WITHOUT_AUDIT") : ResManager.GetStrOrId("IDS_SCAN_EXPORT_AUDITED")) + "): " + (ResManager.GetStrOrId("IDS_OPEN"))
						: ": " + (ResManager.GetStrOrId("IDS_CLOSE"))),LogHelper.GetAccessLevel(Context)); 
                }
                isSuccess = true;
                return true;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.SetSampleAutoCommType:fail, SampleAutoCommType is {0}, user is {1}, validateRes is {2}, cfg is {3}, updateRes is {4}, isSuccess is {5}.", SampleAutoCommType, user, validateRes, cfg, updateRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// 质控数据是否自动传送
        /// </summary>
        /// <returns>是否自动传送，true：自动传送；false：不自动传送</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "Maybe later")]
        public bool QueryIsAutoCommQC() {
            // A missing QCComConfig falls back to QCComConfig.DefaultAutoCommQC and is traced.
            QCComConfig cfg = null;
            bool isSuccess = false;
            try {
                cfg = ConfigProvider.ReadConfig<QCComConfig>();
                if (null == cfg) {
                    return QCComConfig.DefaultAutoCommQC;
                } else {
                    isSuccess = true;
                    return cfg.AutoCommQC;
                }
            }finally{
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.QueryIsAutoCommQC:fail, cfg is {0}, isSuccess is {1}.", cfg, isSuccess);
                }
            }
        }

        /// <summary>
        /// 更新质控数据是否自动传送
        /// </summary>
        /// <param name="isautoCommQC">是否自动传送</param>
        /// <returns>参数不合法返回false，登录管理员用户不符合权限返回false，配置读取失败，返回false，配置未修改，返回true，配置修改失败，返回false，配置修改成功，返回true</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "Maybe later")]
        public bool SetIsAutoCommQC(bool isautoCommQC) {
            // Guarded by the same AuthCode.SetSampleAnlayzeConfig right as SetSampleAutoCommType,
            // so one permission governs both sample and QC auto-sending.
            IUser user = null;
            bool validateRes = false;
            QCComConfig cfg = null;
            bool updateRes = false;
            bool isSuccess = false;
            try {
                user = GetsCurrentLoginUser();
                if (null == user) {
                    return false;
                }
                validateRes = user.Validate(AuthCode.SetSampleAnlayzeConfig);
                if (!validateRes) {
                    return false;
                }
                cfg = ConfigProvider.ReadConfig<QCComConfig>();
                if (null == cfg) {
                    return false;
                }
                // Only a real change is written and user-logged; passing the current value returns
                // true with no side effects.
                if (cfg.AutoCommQC != isautoCommQC) {
                    cfg.AutoCommQC = isautoCommQC;
                    updateRes = cfg.UpdateConfig(false);
                    if (!updateRes) {
                        return false;
                    }

                    UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
						ResManager.GetStrOrId("IDS_MENU_SYSTEM_SETUP"), ResManager.GetStrOrId("IDS_SAMPLE_AUTO_COMM_QC_DATA")		/*是否自动传送质控数据： */ + ": "+ (isautoCommQC ? ResManager.GetStrOrId("IDS_OPEN") : ResManager.GetStrOrId( "IDS_CLOSE")),LogHelper.GetAccessLevel(Context));
                }
                isSuccess = true;
                return true;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.SetIsAutoCommQC:fail, isautoCommQC is {0}, user is {1}, validateRes is {2}, cfg is {3}, updateRes is {4}, isSuccess is {5}.", isautoCommQC, user, validateRes, cfg, updateRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// Runs ApplicationsHelper.CheckAndCorrectSpecialisSignature before reading the auditor
        /// through AutoAuditConfig.GetAuditor. No login user or permission is required, and nothing
        /// is logged.
        /// </summary>
        public string QueryAutoAuditor() {
            ApplicationsHelper.CheckAndCorrectSpecialisSignature();
            return AutoAuditConfig.GetAuditor();
        }

        public string QueryCurLanguage() {
            // The result is the ToString text of EnvironmentConfig.CurrLanguage; the config is
            // read outside the try block.
            EnvironmentConfig cfg = ConfigProvider.ReadConfig<EnvironmentConfig>();
            bool isSuccess = false;
            try {
                isSuccess = true;
                return cfg.CurrLanguage.ToString();
            }
            finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.QueryCurLanguage:fail, isSuccess is {0}.", isSuccess);
                 }
            }
        }

        /// <summary>
        /// Builds the config with ConfigProvider.New rather than ReadConfig, assigns the auditor
        /// and persists it. A null login user or a null config returns false before the
        /// AuthCode.AutoAuditSetup check, and otherwise the result equals the UpdateConfig outcome.
        /// </summary>
        public bool SetAutoAuditor(string auditor) {
            IUser user = null;
            AutoAuditConfig cfg = null;
            bool validateRes = false;
            bool updateRes = false;
            bool isSuccess = false;
            try {
                user = this.GetsCurrentLoginUser();
                cfg = ConfigProvider.New<AutoAuditConfig>();
                if (null == user || null == cfg) {
                    return false;
                }
                validateRes = user.Validate(AuthCode.AutoAuditSetup);
                if (!validateRes) {
                    return false;
                }
                cfg.Auditor = auditor;
                updateRes = cfg.UpdateConfig(false);
                // Runs after the write whatever UpdateConfig returned, matching the call
                // QueryAutoAuditor makes before reading; the early returns above skip it.
                ApplicationsHelper.CheckAndCorrectSpecialisSignature();
                isSuccess = updateRes;
                return isSuccess;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.SetAutoAuditor:fail, auditor is {0}, user is {1}, cfg is {2}, validateRes is {3}, updateRes is {4}.", auditor, user, cfg, validateRes, updateRes);
                } else {
                    // The else branch logs 'label: auditor' only when the write succeeded;
                    // failures get the trace instead.
                    UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
						ResManager.GetStrOrId("IDS_MENU_SYSTEM_SETUP"),ResManager.GetStrOrId("IDS_TABVIEW_MODIFYAUTOAUDITOR_SAMPLE_LOG") + ": " + auditor,LogHelper.GetAccessLevel(Context));
                }
            }
        }

        /// <summary>
        /// Per-user setting: the login user's Identifier selects the WBC counter config in
        /// WbcCounterConfigApp. With no login user, or no config for that user, the method returns
        /// null and leaves a trace.
        /// </summary>
        public UserWbcCounterConfig GetWbcCounterConfig() {
            IUser user = null;
            UserWbcCounterConfig config = null;
            bool isSuccess = false;
            try {
                user = this.GetsCurrentLoginUser();
                if (null == user) {
                    return config;
                }
                config = WbcCounterConfigApp.Instance.GetWbcCounterConfig(user.Identifier);
                isSuccess = null != config;
                return config;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.GetWbcCounterConfig: user is {0}, cfg is {1}, isSuccess is {2}", user, config, isSuccess);
                }
            }
        }

        /// <summary>
        /// A null config is rejected before the user lookup. The update is stored under the login
        /// user's Identifier, and the result is WbcCounterConfigApp's own return value.
        /// </summary>
        public bool UpdateWbcCounterConfig(UserWbcCounterConfig config) {
            IUser user = null; 
            bool isSuccess = false;
            bool updateRet = false;
            try {
                if (null == config) {
                    return false;
                }
                user = this.GetsCurrentLoginUser();
                if (null == user) {
                    return false;
                }
                updateRet = WbcCounterConfigApp.Instance.UpdateWbcCounterConfig(user.Identifier, config);
                isSuccess = updateRet;
                return updateRet;
            } finally {
                // The trace is written on every exit, success or not; the user-operation entry
                // follows only when isSuccess is true.
                GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.UpdateWbcCounterConfig: user is {0}, config is {1}, updateRet is {2}, isSucess is {3}", user, config, updateRet, isSuccess);
                if (isSuccess) {
                    UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
                        ResManager.GetStrOrId("IDS_MENU_SYSTEM_SETUP"), ResManager.GetStrOrId("IDS_TABVIEW_MODIFYWBCCOUNTER_SAMPLE_LOG"), LogHelper.GetAccessLevel(Context));   
                }
            }
        }

        /// <summary>
        /// Hands back the MorphologyConfig object that ReadConfig produced, or null with a trace
        /// when it is missing.
        /// </summary>
        public MorphologyConfig QueryMorphologyCfg() {
            MorphologyConfig cfg = null;
            bool isSuccess = false;
            try {
                cfg = ConfigProvider.ReadConfig<MorphologyConfig>();
                if (null == cfg) {
                    return null;
                }
                isSuccess = true;
                return cfg;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.QueryMorphologyCfg:fail, cfg is {0}, isSuccess is {1}.", cfg, isSuccess);
                }
            }
        }

        /// <summary>
        /// Persists the caller's object directly, with no login-user or permission check; null
        /// returns false. The finally block traces every call and adds the user-operation entry on
        /// success.
        /// </summary>
        public bool SetMorphologyCfg(MorphologyConfig cfg) {
            bool isSuccess = false;
            bool updateRes = false;
            try {
                if (null == cfg) {
                    return false;
                }
                updateRes = cfg.UpdateConfig(false);
                if (!updateRes) {
                    return false;
                }
                isSuccess = true;
                return isSuccess;
            } finally {
                GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.SetMorphologyCfg: config is {0}, updateRes is {1}, isSucess is {2}", cfg, updateRes, isSuccess);
                if (isSuccess) {
                    UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
                        ResManager.GetStrOrId("IDS_MENU_SYSTEM_SETUP"), ResManager.GetStrOrId("IDS_TABVIEW_MODIFYMORPHCONFIG_SAMPLE_LOG"), LogHelper.GetAccessLevel(Context));   
                }
            }
        }

        /// <summary>
        /// Mirrors GetWbcCounterConfig for display settings that DisplayConfigApp keeps per user.
        /// </summary>
        public UserDisplayConfig QueryDisplayCfg() {
            IUser user = null;
            UserDisplayConfig cfg = null;
            bool isSuccess = false;
            try {
                user = this.GetsCurrentLoginUser();
                if (null == user) {
                    return cfg;
                }
                cfg = DisplayConfigApp.Instance.GetUserDisplayConfig(user.Identifier);
                isSuccess = null != cfg;
                return cfg;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.QueryDisplayCfg: user is {0}, cfg is {1}, isSuccess is {2}", user, cfg, isSuccess);
                }
            }
        }

        /// <summary>
        /// Stores the display config under the login user's Identifier. Unlike
        /// UpdateWbcCounterConfig, it writes a trace on every call but no user-operation entry.
        /// </summary>
        public bool SetDisplayCfg(UserDisplayConfig cfg) {
            IUser user = null; 
            bool isSuccess = false;
            bool updateRet = false;
            try {
                if (null == cfg) {
                    return false;
                }
                user = this.GetsCurrentLoginUser();
                if (null == user) {
                    return false;
                }
                updateRet = DisplayConfigApp.Instance.UpdateUserDisplayConfig(user.Identifier, cfg);
                isSuccess = updateRet;
                return updateRet;
            } finally {
                GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.SetDisplayCfg: user is {0}, config is {1}, updateRet is {2}, isSucess is {3}", user, cfg, updateRet, isSuccess);
            }
        }

        /// <summary>
        /// Passes through to DisplayConfigApp without any logging.
        /// </summary>
        public List<SampleListCol> GetDisplayCols() {
            return DisplayConfigApp.Instance.GetDisplayCols();
        }

        /// <summary>
        /// 获取 质控月报 数据范围显示设置
        /// </summary>
        /// <returns>true,allow; false,not allow</returns>
        public bool GetDisplayQcMonthType() {
            return DisplayConfigApp.Instance.GetDisplayQcMonthType();
        }

        /// <summary>
        /// 更新质控月报数据范围配置
        /// </summary>
        /// <param name="allow">更新 质控月报 数据范围显示设置，true,allow; false,not allow</param>
        /// <returns>true,更新成功；false,更新失败</returns>
        public bool UpdateDisplayQcMonthType(bool allow) {
           
            // There is no try/finally here: a failed update returns false without any trace, and
            // an exception from DisplayConfigApp propagates to the caller.
            if (!DisplayConfigApp.Instance.UpdateDisplayQcMonthType(allow)) {
                return false;
            }

            // The message is 'label : open' or 'label : close'. The entry's category is the
            // month-graph display switch resource, not the system setup menu used by most other
            // setters.
            String logMesg = String.Format(
                "{0} : {1}",
                ResManager.GetStrOrId("IDS_SET_QC_MONTH_GRAPH_ENABLE_DATA_RANGE"),/*质控月报允许异常数据范围*/
                allow ? ResManager.GetStrOrId("IDS_OPEN") : ResManager.GetStrOrId("IDS_CLOSE"));
            UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context),LogType.OtherLog,ResManager.GetStrOrId("IDS_SET_QC_MONTH_GRAPH_DISPLAY_SWITCH")/*质控月报异常浏览*/,
                logMesg, LogHelper.GetAccessLevel(Context));

            return true;
        }

        public bool GetSampleOrderSet() {
            return DisplayConfigApp.Instance.GetSampleOrderSet();
        }

        /// <summary>
        /// Same shape as UpdateDisplayQcMonthType: update through DisplayConfigApp, return false on
        /// failure, otherwise log 'label : open/close' and return true.
        /// </summary>
        public bool UpdateSampleOrderSet(bool isUrgencySampleFirst) {            

            if (!DisplayConfigApp.Instance.UpdateSampleOrderSet(isUrgencySampleFirst)) {
                return false;
            }
            string logMesg = string.Format(
               "{0} : {1}",
               ResManager.GetStrOrId("IDS_SET_URGENT_TOPMOST"),// 急诊样本编辑：
               isUrgencySampleFirst ? ResManager.GetStrOrId("IDS_OPEN") : ResManager.GetStrOrId("IDS_CLOSE"));
            UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog, ResManager.GetStrOrId("IDS_SET_SAMPLE_ORDER")/*样本自由设置*/,
                logMesg, LogHelper.GetAccessLevel(Context));

            return true;
         
        }


        public bool GetDisplayPartialAudit() {
             return DisplayConfigApp.Instance.GetDisplayPartialAudit();
        }

        public bool UpdateDisplayPartialAudit(bool isSupport) {
            if (!DisplayConfigApp.Instance.UpdateDisplayPartialAudit(isSupport)) {
                return false;
            }

            string logMesg = string.Format("{0}:{1}",ResManager.GetStrOrId("IDS_CMD_VALIDATION_PARTIELLE"),
                isSupport ? ResManager.GetStrOrId("IDS_OPEN") : ResManager.GetStrOrId("IDS_CLOSE"));

            // Uses the five-argument RecordEvent overload, so no LogHelper access level is passed,
            // and the message puts ':' with no surrounding spaces.
            UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
                                   ResManager.GetStrOrId("IDS_SET_REPORT"), logMesg);

            return true;
        }
        /// <summary>
        /// Only the dictionary keys are stored, in the order the dictionary enumerates them; the
        /// values are display names used solely for the log entry. cols must not be null, because
        /// its Keys are read first.
        /// </summary>
        public bool UpdateDisplayCols(Dictionary<SampleListCol, string> cols) {
            bool updateRet = false;
            try {
                updateRet = DisplayConfigApp.Instance.UpdateDisplayCols(cols.Keys.ToList());
                return updateRet;
            }finally{
                // The log runs from finally, but only when updateRet is true, so an exception from
                // UpdateDisplayCols leaves no entry.
                if (updateRet) {
                    this.RecordDisplayColsModifyInfo(cols);
                }
            }
        }

        public NameFormat GetDisplayNameFormat() {
            return DisplayConfigApp.Instance.GetDisplayNameFormat();
        }

        /// <summary>
        /// The login user is fetched only for the failure trace; a missing user does not block the
        /// update. FamilyNameFirst maps to the last-name-first text, and every other NameFormat
        /// value maps to the first-name-first text.
        /// </summary>
        public bool UpdateDisplayNameFormat(NameFormat nameFormat) {
            bool isSuccess = false;
            IUser user = null;
            try {
                user = this.GetsCurrentLoginUser();
                isSuccess = DisplayConfigApp.Instance.UpdateDisplayNameFormat(nameFormat);
                if (isSuccess) {
                    string modifyFranchNameOrderInfo = nameFormat == NameFormat.FamilyNameFirst ? ResManager.GetStrOrId("IDS_SET_LAST_NAME_FIRST") : ResManager.GetStrOrId("IDS_SET_FIRST_NAME_FIRST");
                    UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
                        ResManager.GetStrOrId("IDS_SET_DISPLAY_SETTING"), ResManager.GetStrOrId("IDS_SET_FRANCH_NAME_ORDER") + ": " + modifyFranchNameOrderInfo, LogHelper.GetAccessLevel(Context));
                }
                return isSuccess;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.UpdateDisplayNameFormat: user is {0}, NameFormat is {1}, isSuccess is {2}", user, nameFormat, isSuccess);
                }
            }
        }

        public SampleFormattingSpecification GetSampleFormattingSpecification() {
            return DisplayConfigApp.Instance.GetSampleFormattingSpecification();
        }

        /// <summary>
        /// The entry reads 'high label:ParamHighFlagText, low label:ParamLowFlagText' and is built
        /// only after DisplayConfigApp reports success; otherwise the user and specification are
        /// traced.
        /// </summary>
        public bool UpdateSampleFormattingSpecification(SampleFormattingSpecification specification) {
            bool isSuccess = false;
            IUser user = null;
            try {
                user = this.GetsCurrentLoginUser();
                isSuccess = DisplayConfigApp.Instance.UpdateSampleFormattingSpecification(specification);
                if (isSuccess) {
                    StringBuilder modifyInfo = new StringBuilder();
                    modifyInfo.Append(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_SETUP_ALARM_LEVEL3"), specification.ParamHighFlagText));
                    modifyInfo.Append(", ");
                    modifyInfo.Append(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_SETUP_ALARM_LEVEL1"), specification.ParamLowFlagText));
                    UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
                        ResManager.GetStrOrId("IDS_ADSETTING_MANUFACT_HLALERTSYMBOL"), modifyInfo.ToString(), LogHelper.GetAccessLevel(Context));
                }
                return isSuccess;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.UpdateSampleFormattingSpecification: user is {0}, specification is {1}, isSuccess is {2}", user, specification, isSuccess);
                }
            }
        }

        /// <summary>
        /// Returns the current thread's culture name, for example en-US, not a value taken from any
        /// config.
        /// </summary>
        public string GetCurrentCultureInfoName() {
            return CultureInfo.CurrentCulture.Name;
        }

        /// <summary>
        /// Delegates to FreshTimeConfig.GetFreshTime without logging.
        /// </summary>
        public TimeSpan GetFreshTime() {
            return FreshTimeConfig.GetFreshTime();
        }

        /// <summary>
        /// In exhibit mode the change is refused before any config is read. The TimeSpan goes into
        /// UpdateConfig as an argument rather than through a property, and the trace is written on
        /// every exit.
        /// </summary>
        public bool SetFreshTime(TimeSpan timeSpan) {
            bool isSuccess = false;
            bool updateRes = false;
            try {
				if (ServerMode.Instance.IsExhibitMode) {
					return false;
				}
                FreshTimeConfig cfg = ConfigProvider.ReadConfig<FreshTimeConfig>();
                if (null == cfg) {
                    return false;
                }
                updateRes = cfg.UpdateConfig(timeSpan);
                if (!updateRes) {
                    return false;
                }
                isSuccess = true;
                return isSuccess;
            } finally {
                GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.SetFreshTime: TimeSpan is {0}, updateRes is {1}, isSucess is {2}", timeSpan, updateRes, isSuccess);
                if (isSuccess) {
                    // A successful change logs the TimeSpan in its default text form, for example
                    // 08:30:00 for eight and a half hours.
                    UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
                        ResManager.GetStrOrId("IDS_MENU_SYSTEM_SETUP"), ResManager.GetStrOrId("IDS_AUTO_REFRESH_TIME_IN_DAY") + ": " + timeSpan, LogHelper.GetAccessLevel(Context));
                }
            }
        }

        /// <summary>
        /// isSuccess is set from the null check before returning, so a missing LaboratoryConfig
        /// gives an empty PrintLaboratoryParam plus a trace.
        /// </summary>
        public PrintLaboratoryParam GetLaboratoryName() {
            LaboratoryConfig cfg = null;
            bool isSuccess = false;
            try {
                cfg = ConfigProvider.ReadConfig<LaboratoryConfig>();
                isSuccess = cfg != null;
                if (null == cfg) {
                    return new PrintLaboratoryParam();
                }
                return cfg.LaboratoryParam;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServiceConfigServiceProvider.GetLaboratoryName:fail, cfg is {0}, isSuccess is {1}.", cfg, isSuccess);
                }
            }
        }

        /// <summary>
        /// Sets LaboratoryParam and also passes the same value to UpdateConfig. There is no
        /// permission check and no user-operation entry, only a trace on every call.
        /// </summary>
        public bool SetLaboratoryName(PrintLaboratoryParam name) {
            bool isSuccess = false;
            bool updateRes = false;
            try {
                LaboratoryConfig cfg = ConfigProvider.ReadConfig<LaboratoryConfig>();
                if (null == cfg) {
                    return false;
                }
                cfg.LaboratoryParam = name;
                updateRes = cfg.UpdateConfig(name);
                if (!updateRes) {
                    return false;
                }
                isSuccess = true;
                return isSuccess;
            } finally {
                GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.SetLaboratoryName: name is {0}, updateRes is {1}, isSucess is {2}", name, updateRes, isSuccess);
            }
        }

        /// <summary>
        /// A missing LisOrderConfig makes the method answer 1 and trace the miss.
        /// </summary>
        public int GetDaysToKeepLisOrder() {
            LisOrderConfig cfg = null;
            bool isSuccess = false;
            try {
                cfg = ConfigProvider.ReadConfig<LisOrderConfig>();
                isSuccess = cfg != null;

                if (null == cfg) {
                    return 1;
                }
                return  cfg.DaysToKeepOrder;
            } finally {
                if (!isSuccess) {

                    GenericLogger<TraceLogger>.RecordInfo("ServiceConfigServiceProvider.GetDaysToKeepLisOrder:fail, cfg is {0}, isSuccess is {1}.", cfg, isSuccess);
                }
            }
        }

        /// <summary>
        /// Same pattern as SetLaboratoryName: the property is set, the value is also handed to
        /// UpdateConfig, and every exit is traced.
        /// </summary>
        public bool SetDaysToKeepLisOrder(int days) {
            bool isSuccess = false;
            bool updateRes = false;
            try {
                LisOrderConfig cfg = ConfigProvider.ReadConfig<LisOrderConfig>();
                if (null == cfg) {
                    return false;
                }
                cfg.DaysToKeepOrder = days;
                updateRes = cfg.UpdateConfig(days);
                if (!updateRes) {
                    return false;
                }
                isSuccess = true;
                return isSuccess;
            } finally {
                GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.SetDaysToKeepLisOrder: days is {0}, updateRes is {1}, isSucess is {2}", days, updateRes, isSuccess);
            }
        }

        /// <summary>
        /// Reads SearchSampleRange from the same SampleManagementConfig that holds the auto-send
        /// type; a missing config answers 1.
        /// </summary>
        public int GetSearchSampleRange() {
            SampleManagementConfig cfg = null;
            bool isSuccess = false;
            try {
                cfg = ConfigProvider.ReadConfig<SampleManagementConfig>();
                isSuccess = cfg != null;

                if (null == cfg) {
                    return 1;
                }
                return cfg.SearchSampleRange;
            } finally {
                if (!isSuccess) {

                    GenericLogger<TraceLogger>.RecordInfo("ServiceConfigServiceProvider.GetSearchSampleRange:fail, cfg is {0}, isSuccess is {1}.", cfg, isSuccess);
                }
            }
        }

        /// <summary>
        /// Writes SearchSampleRange without comparing it to the stored value or checking
        /// permissions; every exit is traced.
        /// </summary>
        public bool SetSearchSampleRange(int days) {
            bool isSuccess = false;
            bool updateRes = false;
            try {
                SampleManagementConfig cfg = ConfigProvider.ReadConfig<SampleManagementConfig>();
                if (null == cfg) {
                    return false;
                }
                cfg.SearchSampleRange = days;
                updateRes = cfg.UpdateConfig(false);
                if (!updateRes) {
                    return false;
                }
                isSuccess = true;
                return isSuccess;
            } finally {
                GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.SetSearchSampleRange: days is {0}, updateRes is {1}, isSucess is {2}", days, updateRes, isSuccess);
            }
        }

        /// <summary>
        /// isSuccess is computed before ShortcutItemCollections is read, so the trace reflects only
        /// whether ShortcutConfig was found.
        /// </summary>
        public List<ShortcutFieldItemCollection> GetsShortcutConfig() {
            ShortcutConfig cfg = null;
            bool isSuccess = false;
            try {
                cfg = ConfigProvider.ReadConfig<ShortcutConfig>();
                isSuccess = cfg != null;
                return cfg.ShortcutItemCollections;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServiceConfigServiceProvider.GetsShortcutConfig:fail, cfg is {0}, isSuccess is {1}.", cfg, isSuccess);
                }
            }
        }

        /// <summary>
        /// Builds a fresh ShortcutConfig from the list instead of editing the stored one, so the
        /// saved shortcut set is exactly what the caller passes. No user-operation entry is written
        /// here; RecordShortcutSetupLog does that separately.
        /// </summary>
        public bool SetsShortcutConfig(IList<ShortcutFieldItemCollection> shortcuts) {
            if (shortcuts == null)
                throw new System.ArgumentNullException("shortcuts");
            bool isSuccess = false;
            bool updateRes = false;
            try {
                ShortcutConfig cfg = new ShortcutConfig(shortcuts);
                updateRes = cfg.UpdateConfig(false);
                isSuccess = updateRes;
                return isSuccess;
            } finally {
                if (!isSuccess) { 
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.SetsShortcutConfig:fail, shortcuts is {0}, updateRes is {1}, isSuccess is {2}.", shortcuts, updateRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// Only null is rejected; an empty string still produces an entry under the
        /// IDS_EDIT_DATA_DICT_LOG category.
        /// </summary>
        public bool RecordShortcutSetupLog(string logStr) {
            if (logStr == null) {
                return false;
            }
            UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
                ResManager.GetStrOrId("IDS_EDIT_DATA_DICT_LOG"), logStr, LogHelper.GetAccessLevel(Context));

            return true;
        }

        /// <summary>
        /// Looks up the mode group in UnitConfigApp's per-group map and returns its inner unit map.
        /// It returns null when the outer map or that group is missing.
        /// </summary>
        public Dictionary<string, string> GetCurrentUnits(AnalyzeModeGroup analyzeModeType) {
            Dictionary<AnalyzeModeGroup, Dictionary<string, string>> currentUnitSuit = UnitConfigApp.Instance.GetCurrentParamUnitsGroupByIVDType();
            if (null != currentUnitSuit && currentUnitSuit.ContainsKey(analyzeModeType)) {
                return currentUnitSuit[analyzeModeType];
            }
            return null;
        }

        /// <summary>
        /// Returns a non-null UnitSuitInfo on every path. When UnitConfigApp has no unit suits, the
        /// fields stay at their constructed values and a trace is written. CurUnitSuitType is read
        /// only after the suit map is found.
        /// </summary>
        public UnitSuitInfo GetAllUnitSuits() { // 获取全部单位组
            UnitSuitInfo result = new UnitSuitInfo();
            bool isSuccess = false;
            try {
                Dictionary<UnitSuitType, Dictionary<string, string>> allUnitsUnitSuits = UnitConfigApp.Instance.GetAllBloodRoutineParamUnits();
                if (null != allUnitsUnitSuits) {
                    result.CurUnitSuitType = UnitConfigApp.Instance.GetCurUnitSuitType();
                    result.AllUnitSuit = allUnitsUnitSuits;
                    isSuccess = true;
                }
                return result;
            }finally{
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServiceConfigServiceProvider.GetAllUnitSuits:fail, cfg is {0}, isSuccess is {1}.", result, isSuccess);
                }  
            }
        }

        /// <summary>
        /// Replaces the Custom entry of the returned map with the Chinese suit when the environment
        /// language is Chinese, and otherwise with the SI suit. The assignment copies a reference,
        /// so Custom and the chosen suit then share one inner dictionary. Both the Chinese and SI
        /// keys must be present, or the indexer read throws KeyNotFoundException.
        /// </summary>
        public UnitSuitInfo GetDefaultInUnitSuit() {
            UnitSuitInfo allUnitSuits = this.GetAllUnitSuits();
            EnvironmentConfig cfg = ConfigProvider.ReadConfig<EnvironmentConfig>();
            if (null != cfg && cfg.CurrLanguage.Equals(MRLanguageType.Chinese) && allUnitSuits != null) {
                allUnitSuits.AllUnitSuit[UnitSuitType.Custom] = allUnitSuits.AllUnitSuit[UnitSuitType.Chinese];
            } else {
                allUnitSuits.AllUnitSuit[UnitSuitType.Custom] = allUnitSuits.AllUnitSuit[UnitSuitType.SI];
            }
            return allUnitSuits;
        }

        /// <summary>
        /// Takes a snapshot through GetAllUnitSuits before the update, so RecordUserModifyInfo can
        /// compare old and new values. The difference is logged only after UnitConfigApp reports
        /// success.
        /// </summary>
        public bool SetCustomUnits(UnitSuitInfo unitSuitInfo) {
            if (unitSuitInfo == null) {
                throw new System.ArgumentNullException("info");
            }
            bool isSuccess = false;
            try {
                UnitSuitInfo curUnitSuitInfo = this.GetAllUnitSuits();
                // UnitConfigApp receives the whole UnitSuitInfo, both the selected suit type and
                // the unit maps.
                isSuccess = UnitConfigApp.Instance.UpdateUnitConfig(unitSuitInfo);
                if (isSuccess) {
                    this.RecordUserModifyInfo(curUnitSuitInfo, unitSuitInfo);
                }      
                return isSuccess;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.SetCustomUnits:fail, unitSuitInfo is {0}, isSuccess is {1}.", unitSuitInfo, isSuccess);   
                }
            }
        }

        /// <summary>
        /// TATInfo is itself the config type, so the stored object is returned as it is, or null
        /// with a trace.
        /// </summary>
        public TATInfo GetTATInfo() {
            TATInfo info = null;
            bool isSuccess = false;
            try {
                info = ConfigProvider.ReadConfig<TATInfo>();
                isSuccess = info != null;
                return info;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServiceConfigServiceProvider.GetTATInfo:fail, cfg is {0}, isSuccess is {1}.", info, isSuccess);
                }
            }
        }

        /// <summary>
        /// Calls the parameterless UpdateConfig on the caller's object; the finally block then
        /// writes either the failure trace or the user-operation entry.
        /// </summary>
        public bool SetTATInfo(TATInfo info) {
            if (info == null)
                throw new System.ArgumentNullException("info");
            bool isSuccess = false;
            try {
                isSuccess = info.UpdateConfig();
                return isSuccess;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.SetTATInfo:fail, info is {0}, isSuccess is {1}.", info, isSuccess);
                } else {
                    UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
                        ResManager.GetStrOrId("IDS_MENU_SYSTEM_SETUP"), ResManager.GetStrOrId("IDS_SET_TAT_INFO"), LogHelper.GetAccessLevel(Context));
                }    
            }
        }

        /// <summary>
        /// Read-and-clear under the same lock that OnConfigUpdated takes. It returns true once
        /// after one or more relevant updates, then false until another arrives; three updates
        /// between two polls give one true followed by false.
        /// </summary>
        public bool PollDisplayConfig() {
            bool returnFlag = false;
            lock (this) {
                if (isDisplayChanged) {
                    this.isDisplayChanged = false;
                    returnFlag = true;
                }   
            }
            return returnFlag;
        }

        /// <summary>
        /// Collects the instrument type of each QC-capable IVD among the activated analyzers,
        /// keeping repeats, and asks InstrumentService for their reagent types. Non-critical
        /// exceptions are logged and turned into an empty array; the ones ExceptionHelper judges
        /// critical are rethrown.
        /// </summary>
        public ReagentType[] GetAllReagentTypes(bool allSupportReagents) {
            try {
                List<IAnalyzer> analyzers = AnalyzerActivateService.Instance.Analyzers;
                List<IIVD> usefulIvds = InstrumentService.Instance.GetQCSupportIvds(analyzers);
                List<InstrumentType> instrumentTypes = new List<InstrumentType>();
                foreach (IIVD ivd in usefulIvds) {
                    instrumentTypes.Add(ivd.InstrumentType);
                }
                return InstrumentService.Instance.GetAllSupportReagentTypes(instrumentTypes, allSupportReagents);
            } catch (Exception ex) {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex)) {
                    throw;
                }
                return new ReagentType[0];
            }
        }

        /// <summary>
        /// Keeps an IVD's instrument type only when its report types overlap the requested ones.
        /// With [A] requested, an IVD supporting [A, B] is kept and one supporting only [B] is
        /// skipped. There is no catch here, so service exceptions reach the caller.
        /// </summary>
        public List<ReagentType> GetAllReagentTypesRelateToReportTypes(bool isAllSupportReagents, List<ReportType> reportTypes) {
            if (reportTypes == null)
                return new List<ReagentType>();
            List<IAnalyzer> analyzers = AnalyzerActivateService.Instance.Analyzers;
            List<IIVD> usefulIvds = InstrumentService.Instance.GetQCSupportIvds(analyzers);
            List<InstrumentType> instrumentTypes = new List<InstrumentType>();
            foreach (IIVD ivd in usefulIvds) {
                List<ReportType> ivdSupportedReportTypes = InstrumentTypeHelper.GetReportTypes(ivd.InstrumentType);
                if (ivdSupportedReportTypes == null)
                    continue;
                List<ReportType> commonReportTypes = ivdSupportedReportTypes.Intersect(reportTypes).ToList();
                if (commonReportTypes.Count == 0)
                    continue;
                instrumentTypes.Add(ivd.InstrumentType);
            }
            return InstrumentService.Instance.GetAllSupportReagentTypes(instrumentTypes, isAllSupportReagents).ToList();
        }

        /// <summary>
        /// Maps each serial number to a display name for QC-capable IVDs, using the serial itself
        /// when the name is empty. Because the indexer is used, a repeated serial keeps the last
        /// IVD's name instead of throwing.
        /// </summary>
        public Dictionary<string, string> GetQCSupportSerialNos() {
            try {
                List<IAnalyzer> analyzers = AnalyzerActivateService.Instance.Analyzers;
                List<IIVD> usefulIvds = InstrumentService.Instance.GetQCSupportIvds(analyzers);
                if (usefulIvds == null) {
                    return new Dictionary<string, string>();
                }
                Dictionary<string, string> result = new Dictionary<string, string>();
                foreach (IIVD ivd in usefulIvds) {
                    string serialNo = ivd.SerialNo;
                    string name = ivd.Name;
                    string showName = string.IsNullOrEmpty(name) ? serialNo : name;
                    result[serialNo] = showName;
                }
                return result;
            } catch (Exception ex) {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex)) {
                    throw;
                }
                return new Dictionary<string, string>();
            }
        }
        /// <summary>
        /// Phase-one DMU analyzers are expanded from the InstrumentMapConfig entry keyed by their
        /// Identifier, combining the alias with each instrument name. Other analyzers contribute
        /// each IVD with a non-empty serial. Dictionary.Add is used, so a key produced twice throws
        /// ArgumentException.
        /// </summary>
        public Dictionary<string, string> GetAllIvdSerialNos() {
            Dictionary<string, string> result = new Dictionary<string, string>();
            List<IAnalyzer> analyzers = AnalyzerActivateService.Instance.Analyzers;
            if (analyzers != null && analyzers.Count >0) {
                foreach (var analyzer in analyzers) {
                    if (analyzer.IsPhaseOneDmu) {
                        // InstrumentMapConfig is read again for each phase-one analyzer, and it
                        // must hold an entry for that analyzer's Identifier.
                        InstrumentMapConfig instrumentMapConfig = ConfigProvider.ReadConfig<InstrumentMapConfig>();
                        OneInstrumentMapConfig oneInstrumentMapConfig = instrumentMapConfig[analyzer.Identifier];
                        List<string> instrumentNames = oneInstrumentMapConfig.InstrumentNames;
                        foreach (var instrumentName in instrumentNames) {
                            result.Add(SerialNoHelper.CombineToSerialNo(oneInstrumentMapConfig.AnalyzerAlias, instrumentName), SerialNoHelper.CombineToDisplayName(oneInstrumentMapConfig.AnalyzerAlias, instrumentName));
                        }
                    } else {
                        foreach (var ivd in analyzer.IVDs) {
                            string serialNo = ivd.SerialNo;
                            if (!string.IsNullOrEmpty(serialNo)) {
                                result.Add(serialNo, string.IsNullOrEmpty(ivd.Name) ? serialNo : ivd.Name);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// With InstrumentType.None, every configured instrument type in the test type's serial is
        /// queried; any other value queries only that type. GetInstrumentSerial maps unlisted test
        /// types to the blood routine serial.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "Will Ignore")]
        public List<string> GetDisplayParams(List<ParamUseType> useTypes, List<CellSeriesType> seriesTypes, ItemType itemType, TestType testType, InstrumentType instrumentType) {
            List<InstrumentType> instruments = null;
            if (InstrumentType.None == instrumentType) {
                InstrumentTypesConfig instrumentTypesConfig = new InstrumentTypesConfig();
                InstrumentSerial insSerial = GetInstrumentSerial(testType);
                instruments = instrumentTypesConfig.InstrumentTypes.Where(i => insSerial.HasInstrument(i)).ToList();
            } else {
                instruments = new List<InstrumentType>();
                instruments.Add(instrumentType);
            }
            return InstrumentService.Instance.GetParams(useTypes, instruments, seriesTypes, itemType);
        }

        /// <summary>
        /// Queries blood routine and CRP instruments separately and merges the names with Union.
        /// Union drops duplicates and keeps the blood routine names first, in their original order.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "Will Ignore")]
        public List<string> GetDisplayParamsIncludeCrp(List<ParamUseType> useTypes, List<CellSeriesType> seriesTypes, ItemType itemType) {
            InstrumentTypesConfig instrumentTypesConfig = new InstrumentTypesConfig();
            List<InstrumentType> bloodRoutineInstruments = instrumentTypesConfig.InstrumentTypes.Where(i => InstrumentSerials.BloodRoutineSerial.HasInstrument(i)).ToList();
            List<InstrumentType> crpInstruments = instrumentTypesConfig.InstrumentTypes.Where(i => InstrumentSerials.CRPSerial.HasInstrument(i)).ToList();
            List<string> bloodRoutineDislayParams = InstrumentService.Instance.GetParams(useTypes, bloodRoutineInstruments, seriesTypes, itemType);
            List<string> crpDisplayParams = InstrumentService.Instance.GetParams(useTypes, crpInstruments, seriesTypes, itemType);
            return bloodRoutineDislayParams.Union(crpDisplayParams).ToList();
        }

        /// <summary>
        /// Research-use parameters of the configured CRP-serial instruments;
        /// GetCrpSerialReportParams below runs the same query for report-use parameters.
        /// </summary>
        public List<string> GetCrpSerialResearchParams() {
            InstrumentTypesConfig instrumentTypesConfig = ConfigProvider.ReadConfig<InstrumentTypesConfig>();
            List<InstrumentType> crpInstruments = instrumentTypesConfig.InstrumentTypes.Where(i => InstrumentSerials.CRPSerial.HasInstrument(i)).ToList();
            return InstrumentService.Instance.GetCrpParams(new List<ParamUseType> { ParamUseType.Research }, crpInstruments);
        }

        /// <summary>
        /// 返回科研参数列表
        /// </summary>
        /// <returns>SAA系列仪器的科研参数列表</returns>
        public List<string> GetSaaSerialResearchParams() {
            // Uses the serial that GetInstrumentSerial returns for TestType.SAA and asks
            // GetSaaParams for its research parameters.
            InstrumentTypesConfig instrumentTypesConfig = ConfigProvider.ReadConfig<InstrumentTypesConfig>();
            List<InstrumentType> crpInstruments = instrumentTypesConfig.InstrumentTypes.Where(i => InstrumentSerials.BC75CSSerial.HasInstrument(i)).ToList();
            return InstrumentService.Instance.GetSaaParams(new List<ParamUseType> { ParamUseType.Research }, crpInstruments);
        }

        public List<string> GetCrpSerialReportParams() {
            InstrumentTypesConfig instrumentTypesConfig = ConfigProvider.ReadConfig<InstrumentTypesConfig>();
            List<InstrumentType> crpInstruments = instrumentTypesConfig.InstrumentTypes.Where(i => InstrumentSerials.CRPSerial.HasInstrument(i)).ToList();
            return InstrumentService.Instance.GetCrpParams(new List<ParamUseType> { ParamUseType.RePort }, crpInstruments);
        }

        /// <summary>
        /// True when any configured instrument type belongs to the serial for testType. ToList
        /// never yields null, so the count test alone decides the answer.
        /// </summary>
        public bool IsSupportTestType(TestType testType) {
            InstrumentSerial insSerial = GetInstrumentSerial(testType);

            InstrumentTypesConfig instrumentTypesConfig = new InstrumentTypesConfig();
            List<InstrumentType> insList = instrumentTypesConfig.InstrumentTypes.Where(i => insSerial.HasInstrument(i)).ToList();  
            if (insList != null && insList.Count > 0) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Report-use parameters of the configured instruments in the A1c serial.
        /// </summary>
        public List<string> GetHbA1cReportParams() {
            InstrumentTypesConfig instrumentTypesConfig = ConfigProvider.ReadConfig<InstrumentTypesConfig>();
            List<InstrumentType> A1cInstruments = instrumentTypesConfig.InstrumentTypes.Where(i => InstrumentSerials.A1cSerial.HasInstrument(i)).ToList();
            return InstrumentService.Instance.GetA1cParams(new List<ParamUseType> { ParamUseType.RePort }, A1cInstruments);
        }

        /// <summary>
        /// 取得医生信息维护所需的检验参数
        /// </summary>
        /// <returns>检验参数名称列表，参数名称都可以作为接口的回传参数</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "Maybe later")]
        public List<string> GetRefRangeDisplayParam() {
            // Starts from the list built by GetInstrumentTypes, which may include an added serial.
            // Instruments with a mode group whose report type is ReportType.Unknown are dropped
            // before the reference-range parameters are requested.
            List<InstrumentType> insList = GetInstrumentTypes();
            //医生信息维护是不支持时间类参数的
            RemoveGivenReportTypeInstrument(insList, ReportType.Unknown);
            return InstrumentService.Instance.GetRefRangeDisplayParams(insList);
        }

        /// <summary>
        /// 取得系统单位设置所需的检验参数
        /// </summary>
        /// <returns>检验参数名称列表，参数名称都可以作为接口的回传参数</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "Maybe later")]
        public List<string> GetUnitSetDisplayParam() {
            // Same filtering as GetRefRangeDisplayParam, feeding GetUnitSetDisplayParams instead.
            List<InstrumentType> insList = GetInstrumentTypes();
            //系统单位设置是不支持时间类参数的
            RemoveGivenReportTypeInstrument(insList, ReportType.Unknown);
            return InstrumentService.Instance.GetUnitSetDisplayParams(insList);
        }

        /// <summary>
        /// 取得自定义参数界面上能显示的参数
        /// </summary>
        /// <returns>自定义参数</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "Maybe later")]
        public List<string> GetCustomParamDisplayParams() {
            // Same instrument filtering again, here for the parameters of the custom-parameter
            // screen.
            List<InstrumentType> insList = GetInstrumentTypes();
            RemoveGivenReportTypeInstrument(insList, ReportType.Unknown);
            return InstrumentService.Instance.GetCustomParamDisplayParams(insList);
        }

        /// <summary>
        /// 取得细胞复核审核规则参数配置
        /// </summary>
        /// <returns>配置数据</returns>
        public RuleOptions GetRuleOptions() {
            // Gets the config through ConfigProvider.New and returns its Options, or null;
            // RecordInfoIf writes the trace only when isSuccess is false.
            RuleOptionsConfig cfg = null;
            bool isSuccess = false;
            try {
				cfg = ConfigProvider.New<RuleOptionsConfig>();
                if (cfg == null) {
                    return null;
                }
                isSuccess = true;
                return cfg.Options;
            } finally {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "ServerConfigProvider.GetRuleOptions:fail, cfg is {0}.", cfg);
            }
        }

        /// <summary>
        /// 设置细胞复核审核规则参数配置
        /// </summary>
        /// <param name="options">配置数据</param>
        /// <returns>成功返回true，否则返回false</returns>
        public bool SetRuleOptions(RuleOptions options) {
            // Null options throw before any config is touched. The entry reports
            // FirstTimeHitRange, formatted with the current culture, and the detail-display flag
            // as open or close. The trace runs on every exit.
            if (options == null) {
                throw new ArgumentNullException("options");
            }
            RuleOptionsConfig cfg = null;
            bool updateRes = false;
            bool isSuccess = false;
            try {
                cfg = ConfigProvider.New<RuleOptionsConfig>();
                if (cfg == null) {
                    return false;
                }
                cfg.Options = options;
                updateRes = cfg.UpdateConfig(false);
                if (updateRes) {
                    UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
                        ResManager.GetStrOrId("IDS_MENU_AUDIT_RULE_SETUP"), ResManager.GetStrOrId("IDS_SET_RULE_FIRST_TIME_DAYS") + ": " + options.FirstTimeHitRange.ToString(CultureInfo.CurrentCulture) + ", "
                        + ResManager.GetStrOrId("IDS_SET_RULE_DETAIL_SHOW") + ": " + (options.IsRuleShowDetail ? ResManager.GetStrOrId("IDS_OPEN") : ResManager.GetStrOrId("IDS_CLOSE")), LogHelper.GetAccessLevel(Context));
                }
                isSuccess = updateRes;
                return isSuccess;
            } finally {
                GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.SetRuleOptions:finished, options is {0}, cfg is {1}, updateRes is {2}, isSuccess is {3}.", options, cfg, updateRes, isSuccess);
            }
        }

        /// <summary>
        /// 取得样本分析参数配置
        /// </summary>
        /// <returns>配置数据</returns>
        public SampleAnalyzeSpecification GetSampleAnalyzeSpecification() {
            // Reads through ConfigProvider.New like GetRuleOptions; only a null config leads to
            // the trace.
            SampleAnalyzeConfig cfg = null;
            bool isSuccess = false;
            try {
				cfg = ConfigProvider.New<SampleAnalyzeConfig>();
                if (cfg == null) {
                    return null;
                }
                isSuccess = true;
                return cfg.Specification;
            } finally {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "ServerConfigServiceProvider.GetSampleAnalyzeSpecification:fail, cfg is {0}.", cfg);
            }
        }

        /// <summary>
        /// 设置样本分析参数设置配置
        /// </summary>
        /// <param name="specification">配置数据</param>
        /// <returns>成功返回true，否则返回false</returns>
        public bool SetSampleAnalyzeSpecification(SampleAnalyzeSpecification specification) {
            // oldSpecification is kept only so the final trace can show the values before and
            // after. Null input throws ArgumentNullException.
            if (specification == null) {
                throw new ArgumentNullException("specification");
            }
            SampleAnalyzeConfig cfg = null;
            SampleAnalyzeSpecification oldSpecification = null;
            bool updateRes = false;
            bool isSuccess = false;
            try {
                cfg = ConfigProvider.New<SampleAnalyzeConfig>();
                if (cfg == null) {
                    return false;
                }
                oldSpecification = cfg.Specification;
                cfg.Specification = specification;
                updateRes = cfg.UpdateConfig(false);
                if (updateRes) {
                    // Lists five flags in a fixed order, each as 'label: open' or 'label: close',
                    // joined by ', '.
                    UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
                        ResManager.GetStrOrId("IDS_SET_ANALYZE"), ResManager.GetStrOrId("IDS_SAMPLE_ALL_SMEAR") + ": " + (specification.AllSmear ? ResManager.GetStrOrId("IDS_OPEN") : ResManager.GetStrOrId("IDS_CLOSE")) + ", "
                        + ResManager.GetStrOrId("IDS_SET_REORDER") + ": " + (specification.AllowReOrder ? ResManager.GetStrOrId("IDS_OPEN") : ResManager.GetStrOrId("IDS_CLOSE")) + ", "
                        + ResManager.GetStrOrId("IDS_SET_MULITI_RERUN") + ": " + (specification.AllowAutoReexamMultipleTimes ? ResManager.GetStrOrId("IDS_OPEN") : ResManager.GetStrOrId("IDS_CLOSE")) + ", "
                        + ResManager.GetStrOrId("IDS_TINY_BLOOD_AUTO_REEXAM") + ": " + (specification.AllowTinyWholeBloodReexam ? ResManager.GetStrOrId("IDS_OPEN") : ResManager.GetStrOrId("IDS_CLOSE")) + ", "
                        + ResManager.GetStrOrId("IDS_ORIGIN_ANALYSE_MODE_RERUN") + ": " + (specification.AllowOriginAnalyseModeReexam ? ResManager.GetStrOrId("IDS_OPEN") : ResManager.GetStrOrId("IDS_CLOSE")), LogHelper.GetAccessLevel(Context));
                }
                isSuccess = updateRes;
                return isSuccess;
            } finally {
                GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.SetSampleAnalyzeSpecification:finished, specification is {0}, cfg is {1}, oldSpecification is {2}, updateRes is {3}, isSuccess is {4}.", specification, cfg, oldSpecification, updateRes, isSuccess);
            }
        }

        /// <summary>
        /// 取得自动审核参数评论的参数配置
        /// </summary>
        /// <returns>配置数据</returns>
        public AutoCommentSpecification GetAutoCommentSpecification() {
            // Unlike the neighbouring getters, this one uses ReadConfig rather than
            // ConfigProvider.New.
            AutoCommentConfig cfg = null;
            bool isSuccess = false;
            try {
                cfg = ConfigProvider.ReadConfig<AutoCommentConfig>();
                if (cfg == null) {
                    return null;
                }
                isSuccess = true;
                return cfg.Specification;
            } finally {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "ServerConfigServiceProvider.GetAutoCommentSpecification:fail, cfg is {0}.", cfg);
            }
        }

        /// <summary>
        /// 设置自动审核参数评论的参数配置
        /// </summary>
        /// <param name="specification">配置数据</param>
        /// <returns>成功返回true，否则返回false</returns>
        public bool SetAutoCommentSpecification(AutoCommentSpecification specification) {
            // In the user entry, ReexamSampleAutoComment is appended as stored text, while
            // MicroSampleAutoComment goes through ResManager.GetStrOrId first.
            if (specification == null) {
                throw new ArgumentNullException("specification");
            }
            AutoCommentConfig cfg = null;
            AutoCommentSpecification oldSpecification = null;
            bool updateRes = false;
            bool isSuccess = false;
            try {
                cfg = ConfigProvider.ReadConfig<AutoCommentConfig>();
                if (cfg == null) {
                    return false;
                }
                oldSpecification = cfg.Specification;
                cfg.Specification = specification;
                updateRes = cfg.UpdateConfig(false);
                if (updateRes) {
                    UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
                        ResManager.GetStrOrId("IDS_AUTO_COMMENT_SET"), ResManager.GetStrOrId("IDS_RERUN_AUTO_COMMENT") + ": " + specification.ReexamSampleAutoComment + ", "
                        + ResManager.GetStrOrId("IDS_SMEAR_AUTO_COMMENT") + ": " + ResManager.GetStrOrId(specification.MicroSampleAutoComment), LogHelper.GetAccessLevel(Context));
                }
                isSuccess = updateRes;
                return isSuccess;
            } finally {
                GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.SetAutoCommentSpecification:finished, specification is {0}, cfg is {1}, oldSpecification is {2}, updateRes is {3}, isSuccess is {4}.", specification, cfg, oldSpecification, updateRes, isSuccess);
            }
        }

        /// <summary>
        /// 取得样本分析结果
        /// </summary>
        /// <returns>配置数据</returns>
        public ReportSpecification GetReportSpecification() {
            // Returns the Specification of a ReportConfig obtained from ConfigProvider.New, or
            // null with a trace.
            ReportConfig cfg = null;
            bool isSuccess = false;
            try {
                cfg = ConfigProvider.New<ReportConfig>();
                if (cfg == null) {
                    return null;
                }
                isSuccess = true;
                return cfg.Specification;
            } finally {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "ServerConfigServiceProvider.GetReportSpecification:fail, cfg is {0}.", cfg);
            }
        }

        /// <summary>
        /// 设置样本分析结果
        /// </summary>
        /// <param name="specification">配置数据</param>
        /// <returns>成功返回true，否则返回false</returns>
        public bool SetReportSpecification(ReportSpecification specification) {
            // Writes only when IsReportSpecificationChanged says the specification differs. An
            // equal value, or a stored specification that is null, makes the helper answer false,
            // so nothing is written and true is returned. A changed value returns the UpdateConfig
            // result and logs the IsReportLatestResult flag. RecordInfoIf traces failures only.
            if (specification == null) {
                throw new ArgumentNullException("specification");
            }
            ReportConfig cfg = null;
            ReportSpecification oldSpecification = null;
            bool updateRes = false;
            bool isSuccess = false;
            bool specificationChanged = false;
            try {
                cfg = ConfigProvider.New<ReportConfig>();
                if (cfg == null) {
                    return false;
                }
                oldSpecification = cfg.Specification;
                specificationChanged = this.IsReportSpecificationChanged(oldSpecification, specification);
                if (specificationChanged) {
					cfg.Specification = specification;
					updateRes = cfg.UpdateConfig(false);
					if (updateRes) {
                        string modifyis = specification.IsReportLatestResult ? ResManager.GetStrOrId("IDS_OPEN") : ResManager.GetStrOrId("IDS_CLOSE");
                        UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
                            ResManager.GetStrOrId("IDS_SET_REPORT"), ResManager.GetStrOrId("IDS_SAMPLE_ANALYZE_REPORT") + ": " + modifyis.ToString(CultureInfo.CurrentCulture), LogHelper.GetAccessLevel(Context));
					}
					isSuccess = updateRes;
				}else{
					isSuccess = true;
				}
                return isSuccess;
            } finally {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "ServerConfigServiceProvider.SetReportSpecification:finished, specification is {0}, cfg is {1}, oldSpecification is {2}, updateRes is {3}, isSuccess is {4}, specificationChanged is {5}.", specification, cfg, oldSpecification, updateRes, isSuccess, specificationChanged);
            }
        }

        /// <summary>
        ///取得涂片审核结果中需要显示的参数
        /// </summary>
        /// <param name="parameters">参数</param>
        /// <param name="paramModels">参数模型列表</param>
        /// <param name="reportOrderParams">结果参数排序</param>
        /// <returns>取得涂片审核结果中需要显示的参数</returns>
        public List<List<SeriesGroupParam>> GetPartialAuditGroupParam(List<string> parameters, List<ParamModel> paramModels, string[] reportOrderParams) {
            // Grouping of the partial-audit parameters is left entirely to PartialAuditGroupApp.
            return PartialAuditGroupApp.GetPartialAuditGroupParam(parameters, paramModels, reportOrderParams);
        }

        /// <summary>
        /// Null or empty ids give an empty array, and an id with no activated analyzer adds
        /// nothing. Instrument types from all IVDs are de-duplicated before InstrumentService
        /// resolves the mode groups.
        /// </summary>
        public AnalyzeModeGroup[] GetAnalyzeModeGroup(List<string> analyzerIds) {
            if (null == analyzerIds || analyzerIds.Count <= 0) {
                return new AnalyzeModeGroup[0];
            }
            List<InstrumentType> instruments = new List<InstrumentType>();
            foreach (string analyzerId in analyzerIds) {
                IAnalyzer analyzer = AnalyzerActivateService.Instance.GetAnalyzerByAnalyzerIdentifier(analyzerId);
                List<IIVD> ivds = null == analyzer ? new List<IIVD>() : analyzer.IVDs;
                instruments.AddRange(ivds.Select(p => p.InstrumentType).ToList());
            }
            return InstrumentService.Instance.GetAnalyzeModeGroup(instruments.Distinct().ToList());
        }

        /// <summary>
        /// Passes through to InstrumentService without logging.
        /// </summary>
        public List<InstrumentClassInfo> GetInstrumentGroup() {
            return InstrumentService.Instance.GetInstrumentGroup();
        }

        /// <summary>
        /// 获取A1c参数配置
        /// </summary>
        /// <returns>A1c参数配置</returns>
        public A1cParamConfigDTO GetA1cParamConfig() {
            // Copies each CurParamConfig item into two maps keyed by ParamName, one for units and
            // one for display flags; a repeated ParamName would make Add throw. A null config
            // returns the DTO without setting these maps and writes a trace.
            A1cParamConfigDTO dto = new A1cParamConfigDTO();
            A1cParamConfig cfg = ParamService.GetA1cParamConfig();
            if (cfg == null) {
                GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.GetA1cParamConfig: get cfg fail");
            } else {
                // 将信息转换到DTO中
                Dictionary<string, string> paramUnitCollection = new Dictionary<string, string>();
                Dictionary<string, bool> paramDisplayCollection = new Dictionary<string, bool>();
                foreach (A1cParamItem paramItem in cfg.CurParamConfig) {
                    paramUnitCollection.Add(paramItem.ParamName, paramItem.Unit);
                    paramDisplayCollection.Add(paramItem.ParamName, paramItem.IsDisplay);
                }
                dto.ParamUnitCollection = paramUnitCollection;
                dto.ParamDisplayCollection = paramDisplayCollection;
            }
            return dto;
        }

        /// <summary>
        /// 计算A1C参数值
        /// </summary>
        /// <param name="srcParamObj">A1c参数</param>
        /// <param name="targetParamObj">源参数</param>
        /// <returns>A1c参数值</returns>
        public double CalculateA1cParameter(ParamObject srcParamObj, ParamObject targetParamObj) {
            return ParamCalService.CalculateA1cParameter(srcParamObj, targetParamObj);
        }

        /// <summary>
        ///  设置A1C参数
        /// </summary>
        /// <param name="config">A1C参数</param>
        /// <returns>成功返回true，否则返回false</returns>
        public bool SetA1cParamConfig(A1cParamConfig config) {
            // The old config is read before the new one is saved, so RecordA1cParamConfigLog can
            // compare them. needToLog becomes true only after ParamService reports success, and
            // the finally block logs only then.
            bool isSuccess = false;
            bool needToLog = false;
            A1cParamConfig oldParamConfig = null;
            try {
                oldParamConfig = ParamService.GetA1cParamConfig();
                isSuccess = ParamService.Instance.SetA1cParamConfig(config);
                if (!isSuccess) {
                    return false;
                }
                needToLog = true;
                return needToLog;
            } finally {
                if (needToLog) {
                    this.RecordA1cParamConfigLog(oldParamConfig, config);
                }
            }
        }

        /// <summary>
        /// 获取当前A1c参数配置
        /// </summary>
        /// <returns>当前A1c参数配置</returns>
        public A1cParamConfigDTO GetDefaultA1cParamConfig() {
            // Same conversion as GetA1cParamConfig, but from DefaultParamConfig, so the DTO
            // carries the defaults rather than the current settings.
            A1cParamConfigDTO dto = new A1cParamConfigDTO();
            A1cParamConfig cfg = ParamService.GetA1cParamConfig();
            if (cfg == null) {
                GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.GetDefaultA1cParamConfig: get cfg fail");
            } else {
                // 将信息转换到DTO中
                Dictionary<string, string> paramUnitCollection = new Dictionary<string, string>();
                Dictionary<string, bool> paramDisplayCollection = new Dictionary<string, bool>();
                foreach (A1cParamItem paramItem in cfg.DefaultParamConfig) {
                    paramUnitCollection.Add(paramItem.ParamName, paramItem.Unit);
                    paramDisplayCollection.Add(paramItem.ParamName, paramItem.IsDisplay);
                }
                dto.ParamUnitCollection = paramUnitCollection;
                dto.ParamDisplayCollection = paramDisplayCollection;
            }
            return dto;
        }

        /// <summary>
        /// 记录A1c参数日志
        /// </summary>
        /// <param name="srcConfig">原始配置</param>
        /// <param name="curConfig">当前配置</param>
        private void RecordA1cParamConfigLog(A1cParamConfig srcConfig, A1cParamConfig curConfig) {
            // If either config is null, the method writes a trace and no user entry. Otherwise it
            // makes two passes over the old CurParamConfig and expects each old ParamName to exist
            // in the new list.
            if (srcConfig == null || curConfig == null) {
                GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.RecordA1cParamConfigLog: config is null");
                return;
            }

            StringBuilder logMsg = new StringBuilder();
            
            // 记录单位变更信息
            foreach (var item in srcConfig.CurParamConfig) {
                // Unit pass: each parameter whose unit differs adds 'name:[old->new];', with the
                // name resolved through ParaNameWords.ParamIdsMap. Two changed units give two such
                // segments in one ModifyParam entry.
                var curItem = curConfig.CurParamConfig.Find(p => p.ParamName == item.ParamName);
                if (item.Unit != curItem.Unit) {
                    logMsg.Append(string.Format("{0}:[{1}->{2}];", 
                        ResManager.GetStrOrId(ParaNameWords.ParamIdsMap[item.ParamName]),  
                        item.Unit, 
                        curItem.Unit));
                }
            }

            string paraNameModifyLog = logMsg.ToString();
            if (paraNameModifyLog.Length > 0) {
                UserLogger.RecordEvent(string.Empty, 
                    LogHelper.GetOperatorStr(Context), 
                    LogType.ModifyParam,
                    ResManager.GetStrOrId("IDS_SET_PARAUNIT_MODIFY"), 
                    paraNameModifyLog,
                    LogHelper.GetAccessLevel(Context));
            }

            // 记录显示项变更信息
            bool isParamListChanged = false;
            // Display pass: stops at the first parameter whose IsDisplay flag differs, since one
            // difference is enough to log the whole list.
            foreach (var item in srcConfig.CurParamConfig) {
                var curItem = curConfig.CurParamConfig.Find(p => p.ParamName == item.ParamName);
                if (item.IsDisplay != curItem.IsDisplay) {
                    isParamListChanged = true;
                    break;
                }
            }
            if (isParamListChanged) {
                // The list comes from ParamService after the save, so the entry shows the
                // displayed parameters as they now are. Each is described from
                // A1cParamDescriptionDict when present and from ParamIdsMap otherwise, joined by
                // the resource comma.
                List<string> displayParamListIds = ParamService.Instance.GetA1CDisplayParameters();

                List<string> displayUserSettedParamNameList = new List<string>();
                foreach (var paramId in displayParamListIds) {
                    string description = ParaNameWords.A1cParamDescriptionDict.ContainsKey(paramId) ? ParaNameWords.A1cParamDescriptionDict[paramId] : ParaNameWords.ParamIdsMap[paramId];

                    displayUserSettedParamNameList.Add(ResManager.GetStrOrId(description));
                }

                StringBuilder builder = new StringBuilder();
                builder.Append(ResManager.GetStrOrId("IDS_HBA1C_PARAM_SET") + ResManager.GetStrOrId("IDS_COLON"));
                builder.Append(string.Join(ResManager.GetStrOrId("IDS_COMMA"), displayUserSettedParamNameList));

                UserLogger.RecordEvent(
                    string.Empty,
                    LogHelper.GetOperatorStr(Context),
                    LogType.OtherLog,
                    ResManager.GetStrOrId("IDS_MODIFY_HBA1C_DISPLAY"),
                    builder.ToString(),
                    LogHelper.GetAccessLevel(Context));
            }
        }

        public List<string> GetA1CDisplayParameters() {
            return ParamService.Instance.GetA1CDisplayParameters();
        }

        /// <summary>
        /// 验证用户自定义参数表达式
        /// </summary>
        /// <param name="formula">表达式</param>
        /// <returns>验证结果，true,验证通过 false,验证失败</returns>
        public bool IsCustomFormulaExpressionValid(string formula) {
            // Validation has three stages. The text is tokenized, the tokens are parsed using the
            // first DefaultGrammar rule's type as the start symbol, and the type of the postfix
            // form must come out as Number. A null or empty formula returns false without any
            // trace.
            if (string.IsNullOrEmpty(formula)) {
                return false;
            }
            bool isSuccess = false;
            IList<ExpressionElement> formulaElement = null;
            ExpressionParsingTreeNode tree = null;
            ExpressionElementType expressionType = ExpressionElementType.None;
            try {
                formulaElement = CustomParamExpressionTranslator.GenerateFormulaExpression(formula);
                if (formulaElement == null)
                    return false;

                tree = ExpressionInterpreter.Interpret(ExpressionInterpreter.DefaultGrammar[0].Type, ExpressionInterpreter.DefaultGrammar, formulaElement);
                if (tree == null)
                    return false;
                expressionType = ExpressionCalculateHelper.CalculateExpressionType(ExpressionCalculateHelper.ConvertToPostfixExpression(formulaElement));
                if (expressionType != ExpressionElementType.Number)
                    return false;//自定义参数还没有显示百分比，所以返回的类型必须是小数，否则公式非法


                isSuccess = true;
                return true;
            } catch (Exception exception) {
                // Non-critical exceptions become false, and ExceptionHelper.IsCritialException
                // decides which ones are rethrown. In both cases isSuccess is still false, so the
                // finally trace follows.
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                if (ExceptionHelper.IsCritialException(exception)) {
                    throw;
                }
                return false;
            }
            finally {
                if (!isSuccess) {
                    // Tokens are joined with '+' only to make the trace readable; a null token
                    // list prints as an empty string.
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.IsCustomFormulaExpressionValid:fail, formula is {0}, formulaElement is {1}, tree is {2}, expressionType is {3}, isSuccess is {4}.", formula, formulaElement == null ? string.Empty : string.Join("+", formulaElement.ToList()), tree, expressionType, isSuccess);
                }
            }
        }

		/// <summary>
		/// 取得自定义参数配置信息
		/// </summary>
		/// <returns>自定义参数配置信息</returns>
        public UserCustomParamConfigDto GetCustomParamConfig() {
            // Converts the stored config with UserCustomParamConfig.ToDto; a missing config or a
            // non-critical exception yields null.
            UserCustomParamConfig config = null;
            try {
                config = ConfigProvider.ReadConfig<UserCustomParamConfig>();
                if (config == null) {
                    return null;
                }
                return UserCustomParamConfig.ToDto(config);
            } catch (Exception exception) {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                if (ExceptionHelper.IsCritialException(exception)) {
                    throw;
                }
                return null;
            }
        }

		/// <summary>
		/// 设置自定义参数配置
		/// </summary>
		/// <param name="config">自定义参数配置</param>
		/// <returns>true,success,false,fail</returns>
        public bool SetCustomParamConfig(UserCustomParamConfig config) {
            // Persists the caller's object with no permission check and no user entry;
            // RecordCustomParamLog writes that entry separately.
            bool isSuccess = false;
            bool updateRes = false;
            try {
                if (null == config) {
                    return false;
                }
				updateRes = config.UpdateConfig(false);
                if (!updateRes) {
                    return false;
                }
                isSuccess = true;
                return isSuccess;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.SetCustomParamConfig: fail");
                }
            }
        }

        /// <summary>
        /// Writes logStr as given, including null or empty text. Only an exception from UserLogger
        /// makes it return false, and critical exceptions are rethrown.
        /// </summary>
        public bool RecordCustomParamLog(string logStr) {
            try {
                UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
                    ResManager.GetStrOrId("IDS_CUSTOM_PARAM_SET_LOG_SUMMARY"), /*自定义参数设置*/
                    logStr, LogHelper.GetAccessLevel(Context));
            } catch (Exception exception) {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                if (ExceptionHelper.IsCritialException(exception)) {
                    throw;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the order-setup config and converts it with ToDto; a missing config or a
        /// non-critical exception gives null.
        /// </summary>
        public CellaVisionOrderSetupConfigDto GetCellaVisionOrderSetup() {
            CellaVisionOrderSetupConfig config = null;
            try {
                config = ConfigProvider.ReadConfig<CellaVisionOrderSetupConfig>();
                if (config == null) {
                    return null;
                }
                return CellaVisionOrderSetupConfig.ToDto(config);
            } catch (Exception exception) {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                if (ExceptionHelper.IsCritialException(exception)) {
                    throw;
                }
                return null;
            }
        }

        /// <summary>
        /// Falls back to BarcodePrintParameter.Default both when the config is missing and when a
        /// non-critical exception is caught.
        /// </summary>
        public BarcodePrintParameter GetBarcodePrintParameter() {
            BarcodePrintParameterConfig config = null;
            BarcodePrintParameter result = new BarcodePrintParameter();
            try {
                config = ConfigProvider.ReadConfig<BarcodePrintParameterConfig>();
                result = null == config ? BarcodePrintParameter.Default : config.CurParameter;
                return result;
            } catch (Exception exception) {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                if (ExceptionHelper.IsCritialException(exception)) {
                    throw;
                }
                return BarcodePrintParameter.Default;
            }
        }
        public BarcodePrintParameter GetBarcodePrintDefaultParameter() {
            return BarcodePrintParameter.Default;
        }

        /// <summary>
        /// A fixed value, not read from any config.
        /// </summary>
        public int GetCellaVisionDefaultWBCCount() {
            return 100;
        }

        /// <summary>
        /// The setup log is written from finally, and only after UpdateConfig succeeds; failures
        /// leave no trace.
        /// </summary>
        public bool SetCellaVisionOrderStup(CellaVisionOrderSetupConfig config) {
            bool isSuccess = false;
            bool updateRes = false;
            try {
                if (null == config) {
                    return false;
                }
                updateRes = config.UpdateConfig(false);
                if (!updateRes) {
                    return false;
                }
                isSuccess = true;
                return isSuccess;
            } finally {
                if (isSuccess) {
                    this.RecordCellaVisionOrderSetupLog(config);
                }
            }
        }

        /// <summary>
        /// Returns the stored QC out-of-control config object, or null with a trace.
        /// </summary>
        public QCOufOfControlCfg GetQCOufOfControlSpecification() {
            QCOufOfControlCfg cfg = null;
            bool isSuccess = false;
            try {
                cfg = ConfigProvider.ReadConfig<QCOufOfControlCfg>();
                if (cfg == null) {
                    return null;
                }
                isSuccess = true;
                return cfg;
            } finally {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "ServerConfigServiceProvider.QCOufOfControlCfg:fail, cfg is {0}.", cfg);
            }
        }

        /// <summary>
        /// Saves through ConfigKeeper.UpdateConfigData with ConfigType.UserSetWithFileConfig
        /// instead of the object's own UpdateConfig. Success leads to the detailed setup log;
        /// failure is not traced.
        /// </summary>
        public bool SetQCOufOfControlSpecification(QCOufOfControlCfg config) {
            bool isSuccess = false;
            bool updateRes = false;
            try {
                if (null == config) {
                    return false;
                }
                updateRes = ConfigKeeper.UpdateConfigData(ConfigType.UserSetWithFileConfig, config);
                if (!updateRes) {
                    return false;
                }
                isSuccess = true;
                return isSuccess;
            } finally {
                if (isSuccess) {
                    this.RecordQCOufOfControlSpecificationSetupLog(config);
                }
            }
        }

        /// <summary>
        /// The inner catch logs and swallows any exception, critical or not. The finally block then
        /// replaces a null config with a new WorklistConfig, so the value comes from its
        /// constructed defaults whenever the stored config cannot be read.
        /// </summary>
        public int GetMaxDaysToDisplayWorklist() {
            WorklistConfig cfg = null;
            try {
                try {
                    cfg = ConfigProvider.ReadConfig<WorklistConfig>();
                } catch (Exception ex) {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                }
            } finally {
                if (cfg == null) {
                    cfg = new WorklistConfig();
                }
            }
            return cfg.MaxDaysToDisplayWorklist;
        }

        /// <summary>
        /// Same fallback as GetMaxDaysToDisplayWorklist, returning the minimum instead.
        /// </summary>
        public int GetMinDaysToDisplayWorklist() {
            WorklistConfig cfg = null;
            try {
                try {
                    cfg = ConfigProvider.ReadConfig<WorklistConfig>();
                } catch (Exception ex) {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                }
            } finally {
                if (cfg == null) {
                    cfg = new WorklistConfig();
                }
            }
            return cfg.MinDaysToDisplayWorklist;
        }

        /// <summary>
        /// Same fallback again, for the current number of days.
        /// </summary>
        public int GetDaysToDisplayWorklist() {
            WorklistConfig cfg = null;
            try {
                try {
                    cfg = ConfigProvider.ReadConfig<WorklistConfig>();
                } catch (Exception ex) {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                }
            } finally {
                if (cfg == null) {
                    cfg = new WorklistConfig();
                }
            }
            return cfg.DaysToDisplayWorklist;
        }

        /// <summary>
        /// No permission check, logging or fallback here: a missing config returns false, and
        /// otherwise UpdateConfig receives days directly.
        /// </summary>
        public bool SetDaysToDisplayWorklist(int days) {
            WorklistConfig cfg = ConfigProvider.ReadConfig<WorklistConfig>();
            if (cfg == null) {
                return false;
            }
            return cfg.UpdateConfig(days);
        }

        /// <summary>
        /// A missing config gives an empty list rather than null.
        /// </summary>
        public List<InstrumentType> GetWorklistSupportInstrumentType() {
            WorklistConfig cfg = ConfigProvider.ReadConfig<WorklistConfig>();
            if (cfg != null) {
                return cfg.SupportInstrumentTypes;
            }
            return new List<InstrumentType>();
        }

		/// <summary>
		/// The IsDisposed guard stops a second Dispose from detaching again, and the handler is
		/// removed before base.Dispose runs.
		/// </summary>
		protected override void Dispose(bool isDisposing) {
			if (this.IsDisposed) {
				return;
			}
			ConfigProvider.ConfigUpdated -= this.OnConfigUpdated;
			base.Dispose(isDisposing);
		}
        #region 事件处理方法

        /// <summary>
        /// Raises the pending-display flag only for InstrumentTypesConfig, DisplayConfig or
        /// SampleFormattingConfig updates. Any other config type returns without logging.
        /// </summary>
        private void OnConfigUpdated(object sender, ConfigEventArgs e) {
            bool isSuccess = false;
            try {
                IConfigData configData = e.ConfigData;
                // 这里为什么写这么一段代码？是上层有依赖关系。责任的转移是单向的。底层是上层提供相关信息，而不是相反，上层依赖底层。
                InstrumentTypesConfig insCfg = configData as InstrumentTypesConfig;
                DisplayConfig dispCfg = configData as DisplayConfig;
                SampleFormattingConfig sampleFormatCfg = configData as SampleFormattingConfig;
                if (null == insCfg && null == dispCfg && null == sampleFormatCfg) {
                    return;
                }
                // Takes the same lock as PollDisplayConfig, so setting the flag and read-and-clear
                // cannot interleave.
                lock (this) {
                    this.isDisplayChanged = true;
                }
                isSuccess = true;
            } finally {
                if (isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo(string.Format("ServerConfigServiceProvider.OnConfigUpdated:  isDisplayChanged is {0}", this.isDisplayChanged));
                }
            }
        }

		/// <summary>
		/// 记录用户修改的信息 
		/// </summary>
		/// <param name="curInfo">当前单位配置</param>
		/// <param name="modifyInfo">修改后的单位配置</param>
		private void RecordUserModifyInfo(UnitSuitInfo curInfo, UnitSuitInfo modifyInfo) {
            // Builds one ModifyParam entry from two parts. The first is a suit-type change as
            // 'label:[old->new]'; the second lists differences inside the Custom suit as 'suit
            // name:{param:[old->new]; ...}'. The parts are joined by ', '. Switching from SI to
            // Custom with one unit changed gives both parts; with no difference at all, nothing is
            // written.
            if (null == curInfo || null == modifyInfo) {
                GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.RecordUserModifyInfo:fail, curInfo is {0}, curInfo is {1}.", curInfo, modifyInfo);
                return;
            }
            string paraNameModifyLog = string.Empty;
            if (curInfo.CurUnitSuitType != modifyInfo.CurUnitSuitType) {
                paraNameModifyLog = string.Format("{0}:[{1}->{2}]", ResManager.GetStrOrId("IDS_GESETTING_PARAUNIT_UNITSYSSELECTION"), GetUnitSuitTypeStr(curInfo.CurUnitSuitType), GetUnitSuitTypeStr(modifyInfo.CurUnitSuitType));
            }
            List<string> unitSuitLogInfoList = new List<string>();
            // Both UnitSuitInfo objects must hold a Custom entry. Only keys present in both are
            // compared, so parameters added to or missing from the new suit are not logged.
            Dictionary<string, string> modifyUnitSuitDic = modifyInfo.AllUnitSuit[UnitSuitType.Custom];
            string emptyContent = ResManager.GetStrOrId("IDS_MICROCHECK_PARAM_EMPTY");
            foreach (KeyValuePair<string, string> pair in curInfo.AllUnitSuit[UnitSuitType.Custom]) {
                string modifyUnit = string.Empty;
                // Null and empty units compare as equal, and an empty side is shown with the
                // IDS_MICROCHECK_PARAM_EMPTY text.
                string curUnit = string.IsNullOrEmpty(pair.Value) ? string.Empty : pair.Value;
                if (modifyUnitSuitDic.TryGetValue(pair.Key, out modifyUnit)) {
                    if (!curUnit.Equals(modifyUnit)) {
                        // Parameter ids with a ParamIdsMap entry are shown by their resource text;
                        // other ids appear as they are.
                        string key = ParaNameWords.ParamIdsMap.ContainsKey(pair.Key) ? ResManager.GetStrOrId(ParaNameWords.ParamIdsMap[pair.Key]) : pair.Key;
                        string curUnitStr = string.IsNullOrEmpty(curUnit) ? emptyContent : curUnit;
                        string modifyUnitStr = string.IsNullOrEmpty(modifyUnit) ? emptyContent : modifyUnit;
                        unitSuitLogInfoList.Add(string.Format("{0}:[{1}->{2}]", key, curUnitStr, modifyUnitStr));
                    }
                }
            }
            if (unitSuitLogInfoList.Count > 0) {
                // The doubled braces in the format produce literal braces around the joined list.
                paraNameModifyLog += string.Format("{0}{1}:{{{2}}}", 
                    string.IsNullOrEmpty(paraNameModifyLog) ? string.Empty : ", ", ResManager.GetStrOrId(GetUnitSuitTypeStr(UnitSuitType.Custom)), string.Join("; ", unitSuitLogInfoList));
            }
            if (!string.IsNullOrEmpty(paraNameModifyLog)) {
                UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.ModifyParam,
                    ResManager.GetStrOrId("IDS_SET_PARAUNIT_MODIFY"), paraNameModifyLog, LogHelper.GetAccessLevel(Context));
            }
        }
        
        /// <summary>
        /// 根据一个单位套组类型获取描述string信息
        /// </summary>
        /// <param name="unitSuit">单位套组类型</param>
        /// <returns>描述string</returns>
        private static string GetUnitSuitTypeStr(UnitSuitType unitSuit) {
            // Seven suit types have a resource text; any other value returns an empty string and
            // leaves a trace.
            switch (unitSuit) {
                case UnitSuitType.Custom:
                    return ResManager.GetStrOrId("IDS_COUNT_USRR_DEFINED");
                case UnitSuitType.Chinese:
                    return ResManager.GetStrOrId("IDS_GESETTING_PARAUNIT_CHINA");
                case UnitSuitType.SI:
                    return ResManager.GetStrOrId("IDS_GESETTING_PARAUNIT_INTERNATIONAL");
                case UnitSuitType.America:
                    return ResManager.GetStrOrId("IDS_GESETTING_PARAUNIT_USA");
                case UnitSuitType.English:
                    return ResManager.GetStrOrId("IDS_GESETTING_PARAUNIT_BRITAIN");
                case UnitSuitType.Holand:
                    return ResManager.GetStrOrId("IDS_GESETTING_PARAUNIT_NETHERLANDS");
                case UnitSuitType.Canada:
                    return ResManager.GetStrOrId("IDS_GESETTING_PARAUNIT_CANADA");
                default:
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.GetUnitSuitTypeStr:Empty, unitSuit is {0}.", unitSuit);
                    return string.Empty;
            }
        }

        /// <summary>
        /// 记录样本列表显示设置用户修改的信息
        /// </summary> 
        private void RecordDisplayColsModifyInfo(Dictionary<SampleListCol, string> cols) {
            // Lists the display names in key enumeration order, joined by the resource comma. An
            // empty dictionary still writes an entry with an empty message.
            if (null == cols) {
                return;
            }
            string modifyInfo = string.Empty;
            List<string> colNames = new List<string>();
            foreach (SampleListCol item in cols.Keys) {
                colNames.Add(cols[item]);
            }
            modifyInfo = colNames.Count <= 0 ? string.Empty : string.Join(ResManager.GetStrOrId("IDS_COMMA"), colNames);

            UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
                ResManager.GetStrOrId("IDS_TABLEREVIEW_SAMPLELIST"), modifyInfo, LogHelper.GetAccessLevel(Context));
        }

        /// <summary>
        /// Null on either side counts as no change and is traced; otherwise the result is the
        /// negation of ReportSpecification.Equals.
        /// </summary>
        private bool IsReportSpecificationChanged(ReportSpecification oldSpecification, ReportSpecification newSpecification) {
            bool isFailed = false;
            bool isChanged = false;
            try {
                if (null == oldSpecification || null == newSpecification) {
                    isFailed = true;
                    return false;
                }
                isChanged = !oldSpecification.Equals(newSpecification);
                return isChanged;
            } finally {
                if (isFailed) {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigServiceProvider.IsReportSpecificationChanged:failed.");
                }
            }
        }

        /// <summary>
        /// 移除对结果显示不支持的仪器
        /// </summary>
        /// <param name="srcInstruments">仪器列表</param>
        private void RemoveGivenReportTypeInstrument(List<InstrumentType> srcInstruments, ReportType givenReportType) {
            // Maps each instrument to the report types of its mode groups, via TestTypeHelper and
            // then ReportTypeHelper. Instruments where any of those equals givenReportType are
            // removed. The map uses Dictionary.Add, so the list must not repeat an instrument;
            // GetInstrumentTypes de-duplicates its result for this.
            if (null == srcInstruments) {
                throw new System.ArgumentNullException("srcInstruments");
            }
            //排除不需要返回的仪器
            Dictionary<InstrumentType, List<ReportType>> reportTypeMap = new Dictionary<InstrumentType, List<ReportType>>();        
            foreach (InstrumentType item in srcInstruments) {
                AnalyzeModeGroup[] modeGroups = InstrumentTypeHelper.GetAnalyeModeGroup(item);
                List<ReportType> reportTypes = new List<ReportType>();
                foreach (AnalyzeModeGroup modeGroup in modeGroups) {
                    TestType test = CommonTypes.TestTypeHelper.GetTest(modeGroup);
                    ReportType result = ReportTypeHelper.GetReport(test);
                    reportTypes.Add(result);
                }
                reportTypeMap.Add(item, reportTypes);
            }
            srcInstruments.RemoveAll(i => reportTypeMap.ContainsKey(i) && reportTypeMap[i].Contains(givenReportType));
        }
        #region
        /// <summary>
        /// 返回当前激活的仪器类型列表，满足条件时补充BC-60RVet系列仪器
        /// </summary>
        /// <returns>仪器类型列表</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "Maybe later")]
        private static List<InstrumentType> GetInstrumentTypes() {
            // Starts from the distinct activated instrument types and decides whether to append
            // the instruments of the extra serial. It is appended when nothing is activated, when
            // no activated type has a Crp or BloodRoutine mode group, or when every type with a
            // Crp group passes the serial check in the loop below. A set with BloodRoutine but no
            // Crp never gets it.
            List<InstrumentType> insList = AnalyzerActivateService.Instance.InstrumentTypes.Distinct().ToList();
            bool addBC60Rvet = false;
            if (insList.Count == 0) {
                addBC60Rvet = true;
            } else {
                List<AnalyzeModeGroup> amgs = GetAnalyzerModeGroups(insList);
                if (amgs.TrueForAll(p =>
                                    p != AnalyzeModeGroup.Crp &&
                                    p != AnalyzeModeGroup.BloodRoutine)) {
                    addBC60Rvet = true;
                } else if (amgs.Contains(AnalyzeModeGroup.Crp)) {
                    bool isAdd = true;
                    // isAdd turns false for any Crp-capable instrument that fails the serial check
                    // and never turns back, so one such instrument is enough to skip the addition.
                    foreach (InstrumentType item in insList) {
                        // 仅当所有CBC+HGB+CRP仪器都属于BC-68系列时才添加BC-60RVet
                        List<AnalyzeModeGroup> amTmp = GetAnalyzerModeGroups(new List<InstrumentType>() { item });
                        if (amTmp.Contains(AnalyzeModeGroup.Crp) &&
                            !InstrumentSerials.BC68Serial.HasInstrument(item)) {
                            isAdd = false;
                        }
                    }
                    if (isAdd) {
                        addBC60Rvet = true;
                    }
                }
            }
            if (addBC60Rvet) {
                insList.AddRange(InstrumentSerials.BC60RVetSerial.Instruments);
                // Distinct runs again because an activated type may already belong to the added
                // serial.
                insList = insList.Distinct().ToList();
            }
            return insList;
        }
        #endregion

        /// <summary>
        /// 根据指定的项目类型，返回仪器支持的串口
        /// </summary>
        /// <param name="testType">项目类型</param>
        /// <returns>仪器串口类型</returns>
        private static InstrumentSerial GetInstrumentSerial(TestType testType) {
            // TestType.Unknown and any test type not listed fall back to the blood routine serial.
            switch (testType) {
                case TestType.BloodRoutine:
                case TestType.Unknown:
                    return InstrumentSerials.BloodRoutineSerial;
                case TestType.HbA1c:
                    return InstrumentSerials.A1cSerial;
                case TestType.Crp:
                    return InstrumentSerials.CRPSerial;
                case TestType.Smear:
                    return InstrumentSerials.SmearSerial;
                case TestType.SAA:
                    return InstrumentSerials.BC75CSSerial;
                default:
                    return InstrumentSerials.BloodRoutineSerial;
            }
        }

        /// <summary>
        /// Occasions other than the three listed map to an empty string, which the transmit-state
        /// log then shows after its label.
        /// </summary>
        private static string GetAutoCommOccasionString(AutoCommOccasion autoCommOccasion) {
            switch (autoCommOccasion) {
                case AutoCommOccasion.CommAfterSampleComplete:
                    return ResManager.GetStrOrId("IDS_SAMPLE_COMM_AFTERSAMPLE");
                case AutoCommOccasion.CommAtferTestComplete:
                    return ResManager.GetStrOrId("IDS_SAMPLE_COMM_AFTERTEST");
                case AutoCommOccasion.CommAfterReportComplete:
                    return ResManager.GetStrOrId("IDS_SAMPLE_COMM_AFTERREPORT");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns every mode group of the given types, without repeats; null or empty input gives
        /// an empty list.
        /// </summary>
        private static List<AnalyzeModeGroup> GetAnalyzerModeGroups(List<InstrumentType> types) {
            if (null == types || types.Count == 0) {
                return new List<AnalyzeModeGroup>();
            }
            List<AnalyzeModeGroup> result = new List<AnalyzeModeGroup>();
            foreach (InstrumentType item in types) {
                result.AddRange(InstrumentTypeHelper.GetAnalyeModeGroup(item).ToList());
            }
            return result.Distinct().ToList();
        }
        #endregion
        /// <summary>
        /// The entry text is three 'mode label:open/close' pairs for the WBC, RBC and PLT modes,
        /// followed by 'count label:count', separated by ', '.
        /// </summary>
        private void RecordCellaVisionOrderSetupLog(CellaVisionOrderSetupConfig config) {
            if (null == config) {
                return;
            }
            StringBuilder cfgDetails = new StringBuilder();
            cfgDetails.Append(string.Format("{0}:{1}, ", ResManager.GetStrOrId("IDS_SCAN_WBC_MODE"), config.IsWBCModeUse ? ResManager.GetStrOrId("IDS_OPEN") : ResManager.GetStrOrId("IDS_CLOSE")));
            cfgDetails.Append(string.Format("{0}:{1}, ", ResManager.GetStrOrId("IDS_SCAN_RBC_MODE"), config.IsRBCModeUse ? ResManager.GetStrOrId("IDS_OPEN") : ResManager.GetStrOrId("IDS_CLOSE")));
            cfgDetails.Append(string.Format("{0}:{1}, ", ResManager.GetStrOrId("IDS_SCAN_PLT_MODE"), config.IsPLTModeUse ? ResManager.GetStrOrId("IDS_OPEN") : ResManager.GetStrOrId("IDS_CLOSE")));
            cfgDetails.Append(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_WBC_SCAN_COUNT"), config.CellaVisionWBCCount.ToString()));

            UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
                ResManager.GetStrOrId("IDS_LOG_CV_ORDER_SET"), cfgDetails.ToString(), LogHelper.GetAccessLevel(Context));
        }

        /// <summary>
        /// Describes the three rule policies in a fixed order, each through
        /// GetQCOutOfControlActionStr, then the point-selection text; a policy with no set info
        /// shows an empty value.
        /// </summary>
        private void RecordQCOufOfControlSpecificationSetupLog(QCOufOfControlCfg config) {
            if (null == config) {
                return;
            }
            StringBuilder cfgDetails = new StringBuilder();
            cfgDetails.Append(string.Format("{0}:{1}, ", ResManager.GetStrOrId("IDS_OUTOF_FACTORY_LIMIT"), GetQCOutOfControlActionStr(config, QCOutOfControlRulePolicy.RefLimitRule)));
            cfgDetails.Append(string.Format("{0}:{1}, ", ResManager.GetStrOrId("IDS_OUTOF_WARNING_RULE"), GetQCOutOfControlActionStr(config, QCOutOfControlRulePolicy.MeanSDWarningRule)));
            cfgDetails.Append(string.Format("{0}:{1}, ", ResManager.GetStrOrId("IDS_OUTOF_LOSE_CONTROL_RULE"), GetQCOutOfControlActionStr(config, QCOutOfControlRulePolicy.MeanSDOutOfControlRule)));
            cfgDetails.Append(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_PARTICIPATE_POINT_TYPE"), GetQCOutOfControlPointSelectStr(config)));

            UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog,
                ResManager.GetStrOrId("IDS_OUTOF_CONTROL_SETTING"), cfgDetails.ToString(), LogHelper.GetAccessLevel(Context));
        }

        private string GetQCOutOfControlActionStr(QCOufOfControlCfg cfg, QCOutOfControlRulePolicy qcOutOfControlRulePolicy) {
            // Takes the first set info that matches the policy. A missing one, or an action absent
            // from outOfControlStatusAction2StrMap, yields an empty string; the map covers Normal,
            // Warning and Stop.
            QCOufOfControlSetInfo curSetInfo = cfg.OutOfControlSetInfos.FirstOrDefault(info => info.OutOfControlRulePolicy == qcOutOfControlRulePolicy);
            if (null == curSetInfo) {
                return string.Empty;
            }
            QCOutOfControlStatusAction qcOutOfControlStatusAction = curSetInfo.OutOfControlStatusAction;
            if (!this.outOfControlStatusAction2StrMap.ContainsKey(qcOutOfControlStatusAction)) {
                return string.Empty;
            }
            return ResManager.GetStrOrId(this.outOfControlStatusAction2StrMap[qcOutOfControlStatusAction]);
        }

        private string GetQCOutOfControlPointSelectStr(QCOufOfControlCfg cfg) {
            // One and All have resource texts; any other value gives an empty string.
            switch (cfg.OutOfControlStatusPointSelect) {
                case QCOutOfControlStatusPointSelect.One:
                    return ResManager.GetStrOrId("IDS_QC_SET_ONE_PER_DAY");
                case QCOutOfControlStatusPointSelect.All:
                    return ResManager.GetStrOrId("IDS_SET_ALL");
                default:
                    return string.Empty;
            }
        }

    }
}
