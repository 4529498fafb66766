/*
 * Carries out a login in the background. A LoginWorkerArgument supplies the server address, user
 * name, password and logon type, and OnDoWork stores a LoginWorkerResult in e.Result. OnDoWork
 * writes the address into ServiceClientConfig and registers the client with the version from
 * VersionConfig. When registration returns Ok, it prepares and syncs the sample-tab configuration.
 * It then syncs the local language with the server and logs in, either automatically or with the
 * password. The previous address is written back whenever registration returned InvalidOperation
 * or never ran, and every run is logged with the collected values.
 */
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System;
using System.ComponentModel;
using System.Globalization;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// Immutable outcome of one run. IsVersionUnmatch is true only for a VersionNotSupported
    /// registration, and LoginError stays Unknown unless a login call was made.
    /// </summary>
    internal class LoginWorkerResult
    {
        private LoginWorkerArgument argument;
        private bool isVersionUnmatch;
        private ClientOperateResult clientOptResult;
        private UserReturnType loginError;

        public LoginWorkerResult(LoginWorkerArgument srcArgument, bool srcIsVersionUnmatch, ClientOperateResult srcClientOptResult, UserReturnType srcLoginError)
        {
            if (null == srcArgument)
            {
                throw new ArgumentNullException("srcArgument");
            }

            this.argument = srcArgument;
            this.isVersionUnmatch = srcIsVersionUnmatch;
            this.clientOptResult = srcClientOptResult;
            this.loginError = srcLoginError;
        }

        public LoginWorkerArgument Argument
        {
            get { return this.argument; }
        }

        public bool IsVersionUnmatch
        {
            get { return this.isVersionUnmatch; }
        }

        public ClientOperateResult ClientOptResult
        {
            get { return this.clientOptResult; }
        }

        public UserReturnType LoginError
        {
            get { return this.loginError; }
        }

        /// <summary>
        /// Reports the argument, the version flag and the login error, but not ClientOptResult.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
              CultureInfo.CurrentCulture,
              "LoginWorkerResult(argument={0}, isVersionUnmatch={1}, loginError={2})",
              this.argument,
              this.isVersionUnmatch,
              this.loginError);
        }
    }

    /// <summary>
    /// Immutable login input. Only the address is required; the name and password may be null or
    /// empty.
    /// </summary>
    internal class LoginWorkerArgument
    {
        private string ipaddr = string.Empty;
        private string name = string.Empty;
        private string password = string.Empty;
        private LogOnType type;

        public LoginWorkerArgument(string srcIpaddr, string srcName, string srcPassword, LogOnType srcType)
        {
            // An empty address is also rejected, with ArgumentNullException.
            if (string.IsNullOrEmpty(srcIpaddr))
            {
                throw new ArgumentNullException("srcIpaddr");
            }

            this.ipaddr = srcIpaddr;
            this.name = srcName;
            this.password = srcPassword;

            this.type = srcType;
        }

        public string Ipaddr
        {
            get { return this.ipaddr; }
        }

        public string Name
        {
            get { return this.name; }
        }

        public string Password
        {
            get { return this.password; }
        }

        public LogOnType Type
        {
            get { return this.type; }
        }

        /// <summary>
        /// Leaves the password out of the text.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
              CultureInfo.CurrentCulture,
              "LoginWorkerArgument(ipaddr={0}, name={1}, type={2})",
              this.ipaddr,
              this.name,
              this.type);
        }
    }

    /// <summary>
    /// Background worker whose OnDoWork expects e.Argument to be a LoginWorkerArgument.
    /// </summary>
    internal class LoginWorker : MRBackgroundWorker
    {
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);

            // Throws InvalidCastException if the worker was started with an argument of another
            // type.
            LoginWorkerArgument arg = (LoginWorkerArgument)e.Argument;

            VersionConfig versionCfg = null;
            ServiceClientConfig clientCfg = null;
            ClientViewConfig viewCfg = null;

            // Kept so the finally block can write the original address back.
            string oldIpaddr = string.Empty;
            bool updateClientCfgRes = false;

            ClientOperateResult addClientRes = ClientOperateResult.InvalidOperation;
            UserReturnType loginRes = UserReturnType.Unknown;
            // Tracks the registration outcome, not the login. Any result other than
            // InvalidOperation, VersionNotSupported included, counts as ok and keeps the new
            // address, even if Login later fails.
            bool loginOk = false;
            bool restoreClientCfgRes = false;
            try
            {
                versionCfg = ConfigProvider.ReadConfig<VersionConfig>();
                clientCfg = ConfigProvider.ReadConfig<ServiceClientConfig>();
                viewCfg = ConfigProvider.ReadConfig<ClientViewConfig>();
                oldIpaddr = clientCfg.Address;

                string ipaddr = arg.Ipaddr;
                string name = arg.Name;
                string password = arg.Password;
                LogOnType type = arg.Type;
                // The new address is saved before registering. If saving fails, the result carries
                // InvalidOperation and Unknown, and the finally block tries to restore the old
                // address.
                clientCfg.Address = ipaddr;
                updateClientCfgRes = clientCfg.UpdateConfig(false);
                if (!updateClientCfgRes)
                {
                    e.Result = new LoginWorkerResult(arg, false, ClientOperateResult.InvalidOperation, UserReturnType.Unknown);
                    return;
                }
                addClientRes = ClientServiceOP.Instance.AddClient(versionCfg.AppVersion);
                loginOk = (addClientRes != ClientOperateResult.InvalidOperation);

                // A version mismatch returns early with IsVersionUnmatch set, skipping sample-tab
                // work, language sync and login.
                if (addClientRes == ClientOperateResult.VersionNotSupported)
                {
                    e.Result = new LoginWorkerResult(arg, true, addClientRes, UserReturnType.Unknown);
                    return;
                }

                // The sample-tab setup result is ignored, so a failed initialisation still goes on
                // to SyncSampleTabSpecificationCollection.
                if (addClientRes == ClientOperateResult.Ok)
                {
                    InitalSampletabCfg();
                    SampleTabConfigManager.Instance.SampleTabViewModel.SyncSampleTabSpecificationCollection();
                }
                // Runs for every registration result except VersionNotSupported, InvalidOperation
                // included; its return value is ignored.
                SyncLanguage();

                // A login is attempted only after an Ok registration. SysAuto calls AutoLogin with
                // the stored Signature and ignores the password; other types call Login with name,
                // password and type.
                loginRes = (ClientOperateResult.Ok != addClientRes) ? UserReturnType.Unknown
                  : ((LogOnType.SysAuto == arg.Type)
                    ? ClientServiceOP.Instance.UserLoginService.AutoLogin(name, viewCfg.Signature)
                    : ClientServiceOP.Instance.UserLoginService.Login(name, password, type));
                // Auto-print settings are refreshed only after a Succeed login.
                if (loginRes == UserReturnType.Succeed)
                {
                    AutoPrintSampleManager.Instace.UpdateAutoPrintSet();
                }
                e.Result = new LoginWorkerResult(arg, false, addClientRes, loginRes);
            }
            finally
            {
                // Also runs after the early returns and when an exception escapes the try block.
                if (!loginOk)
                {
                    clientCfg.Address = oldIpaddr;
                    restoreClientCfgRes = clientCfg.UpdateConfig(false);
                }
                // The message text says "fail" on every run, successful ones included.
                GenericLogger<TraceLogger>.RecordInfo("LoginWorker.OnDoWork:fail, e is {0}, arg is {1}, vercfg is {2}, clientcfg is {3}, viewcfg is {4}, oldipaddr is {5}, updateClientCfgRes is {6}, addClientRes is {7}, loginRes is {8}, loginOk is {9}, restoreClientCfgRes is {10}.", e, arg, versionCfg, clientCfg, viewCfg, oldIpaddr, updateClientCfgRes, addClientRes, loginRes, loginOk, restoreClientCfgRes);
            }
        }

        /// <summary>
        /// Prepares the sample-tab config unless its state is already HasAutoCustomized. UpdateAnalyzers runs
        /// on every path, including the early return and an exception.
        /// </summary>
        private SampleTabConfigInitalResult InitalSampletabCfg()
        {
            bool isOk = false;
            try
            {
                SampleTabCfgState state = SampleTabConfigManager.Instance.SampleTabViewModel.GetSampleTabCfgState();
                if (state == SampleTabCfgState.HasAutoCustomized)
                {
                    isOk = true;
                    return SampleTabConfigInitalResult.NoNeedInital;
                }
                bool initOk = SampleTabConfigManager.Instance.SampleTabViewModel.InitalSampleTabConfig();
                if (initOk)
                {
                    isOk = true;
                    return SampleTabConfigInitalResult.Ok;
                }
                isOk = false;
                return SampleTabConfigInitalResult.False;
            }
            finally
            {
                SampleTabConfigManager.Instance.SampleTabViewModel.UpdateAnalyzers();

                if (!isOk)
                {
                    GenericLogger<TraceLogger>.RecordInfo("LoginWorker.InitalSampletabCfg:fail.");
                }
            }
        }

        /// <summary>
        /// Returns true once the server language has parsed and the local config matches it,
        /// updating the config if needed. It returns false, and logs, for an empty or unknown
        /// server value. OnDoWork ignores the result.
        /// </summary>
        private bool SyncLanguage()
        {
            bool isSuccess = false;
            MRLanguageType serverLanguage;
            string curLanguage = string.Empty;
            try
            {
                curLanguage = ClientServiceOP.Instance.ServerConfigService.QueryCurLanguage();
                // Parsing ignores case. An empty answer or a name not in MRLanguageType leaves the
                // local language unchanged.
                if (string.IsNullOrEmpty(curLanguage) || !Enum.TryParse(curLanguage, true, out serverLanguage))
                {
                    return false;
                }

                EnvironmentConfig envCfg = new EnvironmentConfig();
                envCfg.UpdateConfig(true);

                // The config is written again only when the stored language differs from the
                // server's.
                if (envCfg.CurrLanguage != serverLanguage)
                {
                    envCfg.CurrLanguage = serverLanguage;
                    envCfg.UpdateConfig(false);
                }
                isSuccess = true;
                return true;
            }
            finally
            {
                // On an exception isSuccess stays false, so the failure is logged before the
                // exception propagates.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("LoginWorker.SyncLanguage:fail, curLanguage is {0}, isSuccess is {1}.", curLanguage, isSuccess);
                }
            }
        }
    }
}
