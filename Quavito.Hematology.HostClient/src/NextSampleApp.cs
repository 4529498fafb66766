/*
 * Singleton client that asks the host controller to switch to a next sample number and reports
 * progress to the UI. Init must run first with a synchronizing object: it resets the shared
 * context, builds the reporter and host view model, stores the thread wrapper, reads the host IP
 * from configuration, subscribes to config changes and initializes the controller, ending in
 * Ready. The number-only ChangeNextSample moves the state to Working until its completion handler,
 * run on the UI thread, restores Ready and raises ChangeNextSampleNoFinished. Requests are refused
 * in any state but Ready, and Unint returns the context to Uninit.
 */
using System;
using System.ComponentModel;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System.Threading;


namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 它是下一个样本应用程序。。
    /// </summary>
    public class NextSampleApp : INextSampleApp
    {
        /// <summary>
        /// 单例实例
        /// </summary>
        private static NextSampleApp intstance = new NextSampleApp();

        /// <summary>
        /// 上下文,它保持着原始数据。
        /// </summary>
        private NextSampleAppContext context = new NextSampleAppContext();

        /// <summary>
        /// 线程切换包装器。
        /// </summary>
        private SwitchThreadWrapper invoker;

        /// <summary>
        /// 上一个错误消息
        /// </summary>
        private string lastErrMsg = string.Empty;

        /// <summary>
        /// "下一个样本”改变了。
        /// </summary>
        public event EventHandler<CmdResultEventArgs> ChangeNextSampleNoFinished;

        /// <summary>
        /// 我们正在尝试改变下一个样本号。
        /// </summary>
        public event EventHandler<SingleEventArgs<string>> PrepareChangeNextSampleNo;

        /// <summary>
        /// Protected, so outside code reaches the single static instance through Intstance while
        /// subclasses can still derive.
        /// </summary>
        protected NextSampleApp()
        {
        }

        /// <summary>
        /// 它返回“单例”特征的实例。。
        /// </summary>
        public static INextSampleApp Intstance
        {
            get
            {
                return intstance;
            }
        }

        public IHostViewModel ViewModel
        {
            get
            {
                return context.HostView;
            }
        }

        public IMsgReporter Reporter
        {
            get
            {
                return context.Reporter;
            }
        }

        public string LastErrorMsg
        {
            get
            {
                return lastErrMsg;
            }
            protected set
            {
                // The new message is stored atomically and then pushed to the view model's fault
                // tip, so clearing the message also empties the tip.
                Interlocked.Exchange(ref lastErrMsg, value);
                InteralHostModel.ChangeFaultTips(value);
            }
        }

        public bool IsWorking
        {
            get
            {
                // Working is set by a successful number-only ChangeNextSample and cleared by its
                // completion handler.
                return context.State == HostAppWorkState.Working;
            }
        }

        /// <summary>
        /// 主机通讯控制的访问。
        /// </summary>
        internal IHostController HC
        {
            get
            {
                return HostController.Instance;
            }
        }

        internal HostViewModel InteralHostModel
        {
            get
            {
                // The as cast gives null if HostView is not a HostViewModel; Init assigns a
                // HostViewModel.
                return context.HostView as HostViewModel;
            }
        }

        protected NextSampleAppContext Context
        {
            get
            {
                return context;
            }
        }

        /// <summary>
        /// 系统线程交换闭包。
        /// </summary>
        protected SwitchThreadWrapper Invoker
        {
            get
            {
                return invoker;
            }
        }

        /// <summary>
        /// 线程执行任务的方法,如果调用线程和当前的线程是同一线程则为false,否则为true;
        /// </summary>
        protected bool InvokeRequired
        {
            get
            {
                // Until Init stores a wrapper, every call is treated as already on the right
                // thread and runs inline.
                if (null == invoker)
                {
                    return false;
                }
                return invoker.InvokeRequired;
            }
        }

        /// <summary>
        /// 初始化下一个样本客户端。
        /// </summary>
        /// <param name="syncInvoker"></param>
        public void Init(ISynchronizeInvoke syncInvoker)
        {
            if (null == syncInvoker)
            {
                throw new ArgumentNullException("syncInvoker");
            }
            try
            {
                // Reset drops the state to Uninit first, so an exception anywhere below leaves the
                // client refusing requests instead of Ready.
                context.Reset();

                //更新公共的数据:报告者、状态模型
                context.Reporter = new MsgReporter(syncInvoker);
                // The thread wrapper is stored only when none exists yet, so a second Init keeps
                // the first synchronizing object even though the reporter is rebuilt from the new
                // one.
                context.HostView = new HostViewModel();

                //更新相关的数据域
                Interlocked.CompareExchange(ref invoker, new SwitchThreadWrapper(syncInvoker), null);

                //更新内部的主机模型。
                InteralHostModel.Init(HC, invoker);
                InteralHostModel.ChangeFaultTips(ResManager.GetStrOrId("IDS_ERR_COMPUTER_COMMUNICATION_ERROR"));

                //状态变化
                context.Initialized = true;
                string targetIpAddress = string.Empty;
                var envConfig = ConfigProvider.ReadConfig<EnvironmentConfig>();

                // The address is read once here; later changes to EnvironmentConfig reach the
                // controller through OnConfigUpdated.
                targetIpAddress = envConfig.HostIp;

                //注册事件
                RegisteEvents();


                //初始化主机通讯控制
                HC.Init(targetIpAddress);


                // Ready is reached only after every step above succeeded, and it is the state
                // CanUseHost requires.
                context.State = HostAppWorkState.Ready;
            }
            catch (Exception exp)
            {
                // The exception is logged and rethrown unchanged, leaving the state at Uninit from
                // the earlier Reset.
                GenericLogger<TraceLogger>.RecordInfo(exp);
                throw;
            }
        }

        /// <summary>
        /// 反初始化点样本客户端。
        /// </summary>
        public void Unint()
        {
            //退订事件
            UnregisteEvents();


            //去除主机通讯控制
            HC.Dispose();
            // After Reset the state is Uninit, so ChangeNextSample refuses until Init runs again.
            // The Reporter and HostView objects stay assigned.
            context.Reset();
        }

        /// <summary>
        /// 改变显示模式
        /// </summary>
        public void ChangeShowModel(bool miniShow)
        {
            InteralHostModel.ChangeMinShowModel(miniShow);
        }

        /// <summary>
        /// 获取下一个样本号
        /// </summary>
        /// <param name="sampleNo">样本号</param>
        /// <returns>成功返回true,否则返回false，可以通过LastErrorMsg获取失败原因</returns>
        public bool ChangeNextSample(string sampleNo)
        {
            // Clearing first means a refusal from the Ready check returns false with an empty
            // LastErrorMsg, while a controller failure fills it in.
            ClearErrorMsg();
            //如果启动HOST失败，返回错误
            if (!CanUseHost())
            {
                return false;
            }

            int errorCode = ConstEmpty.Empty;

            //启动业务进度
            Context.Reporter.PrepareWork(this, ProgressIDType.ChangingNextSampleNo, ProgressGroup.Host, CustormType.NextSampleNo, false);

            //打开通讯数据
            HostNativeMethods.CmdNextSampleNo nextSample = HostNativeMethods.CmdNextSampleNo.Empty;

            nextSample.SampleId = sampleNo;

            //通知准备变更下一个样本号
            OnPrepareChangeNextSampleNo(sampleNo);

            //避免重新订阅事件
            HC.ChangeNextSampleNoFinished -= OnChangeNextSampleNoFinished;
            // Removing before adding keeps a single subscription even when an earlier request
            // never completed, so one result does not run the handler twice.
            HC.ChangeNextSampleNoFinished += OnChangeNextSampleNoFinished;

            // This call only sends the request; the outcome arrives later through
            // OnChangeNextSampleNoFinished.
            bool ret = HC.ChangeNextSample(nextSample, out errorCode);

            //成功发报成功，失败报告失败
            if (ret)
            {
                // Working blocks new requests through CanUseHost until the completion handler sets
                // Ready again.
                context.State = HostAppWorkState.Working;
                string prepareMsg = ResManager.GetStrOrId("IDS_PREPARE_QUERY_NEXTSAMPLE");
                Context.Reporter.SendBeginWork(this, ProgressIDType.ChangingNextSampleNo, prepareMsg, errorCode, true);
            }
            else
            {
                // On a send failure the state stays Ready, so the caller can retry at once; the
                // text is looked up from the controller's last error code.
                LastErrorMsg = HC.GetErrorMssage(HC.LastErrorCode);

                //结束业务进度
                Context.Reporter.SendEndWork(this, ProgressIDType.ChangingNextSampleNo);
            }

            return ret;
        }

        /// <summary>
        /// 设置样本的检验模式
        /// </summary>
        /// <param name="sampleNo">样本号</param>
        /// <param name="analyzeModel">设置参数</param>
        /// <returns>成功返回true,否则返回false，可以通过LastErrorMsg获取失败原因</returns>
        public bool ChangeNextSample(string sampleNo, string analyzeModel)
        {
            ClearErrorMsg();
            //如果启动HOST失败，返回错误
            if (!CanUseHost())
            {
                return false;
            }

            // This overload sends a command type that also carries the analyze mode. It changes no
            // state, starts no progress report and waits for no completion event, so its result is
            // only the synchronous send.
            HostNativeMethods.CmdNextSample nextSample = HostNativeMethods.CmdNextSample.Empty;
            nextSample.SampleId = sampleNo;
            nextSample.AnalyzeModel = analyzeModel;
            OnPrepareChangeNextSampleNo(sampleNo);

            bool ret = HC.ChangeNextSample(nextSample);

            //成功发报成功，失败报告失败
            if (!ret)
            {
                LastErrorMsg = HC.GetErrorMssage(HC.LastErrorCode);
                // The log records the error code, sample number and mode, so the failed request
                // can be identified.
                GenericLogger<TraceLogger>.RecordInfo("ChangeNextSample is failed, lasterror is {0}, No is {1}, model is {2}", HC.LastErrorCode, sampleNo, analyzeModel);
            }
            return ret;
        }

        /// <summary>
        /// 清除错误信息
        /// </summary>
        private void ClearErrorMsg()
        {
            LastErrorMsg = string.Empty;
        }
        private void RegisteEvents()
        {
            // Unsubscribing first stops a repeated Init from attaching OnConfigUpdated twice;
            // removing a handler that is not attached has no effect.
            UnregisteEvents();
            ConfigProvider.ConfigUpdated += OnConfigUpdated;
        }

        private void UnregisteEvents()
        {
            ConfigProvider.ConfigUpdated -= OnConfigUpdated;
        }

        /// <summary>
        /// 可能有一个主机会话
        /// </summary>
        /// <returns></returns>
        private bool CanUseHost()
        {
            // Uninit (before Init or after Unint) and Working (while a change is pending) both
            // refuse a new request.
            if (HostAppWorkState.Ready != context.State)
            {
                return false;
            }
            return true;
        }

        #region 处理消息

        private void OnConfigUpdated(object sender, ConfigEventArgs e)
        {
            // ConfigUpdated is raised for any config type; only EnvironmentConfig updates change
            // the host address.
            var envConfig = e.ConfigData as EnvironmentConfig;
            if (null == envConfig)
            {
                return;
            }
            HC.ChangeAddress(envConfig.HostIp);
        }

        private void OnChangeNextSampleNoFinished(object sender, CmdResultEventArgs e)
        {
            if (InvokeRequired)
            {
                // The completion can arrive on another thread. It is posted asynchronously to the
                // synchronizing object's thread and handled there on the second pass.
                Invoker.TryBeginInvoke(new EventHandler<CmdResultEventArgs>(OnChangeNextSampleNoFinished)
                    , sender, e);
                return;
            }

            // Pairs with the subscription in ChangeNextSample, so the handler does not stay
            // attached between requests.
            HC.ChangeNextSampleNoFinished -= OnChangeNextSampleNoFinished;
            context.State = HostAppWorkState.Ready;
            Context.Reporter.SendEndWork(this, ProgressIDType.ChangingNextSampleNo);
            if (!e.Result)
            {
                // Only failures write the controller's message to the fault tip; a success leaves
                // the tip as it was.
                InteralHostModel.ChangeFaultTips(e.ErrorMsg);
            }

            // Subscribers are told last, after the state and progress are already restored, so a
            // handler can start the next change straight away.
            DelegateHelper.RaiseEvent(ChangeNextSampleNoFinished, this, e);
        }

        private void OnPrepareChangeNextSampleNo(string nextSampleNo)
        {
            if (InvokeRequired)
            {
                // Posted with TryBeginInvoke, so when called off the UI thread the event is raised
                // later and ChangeNextSample does not wait for PrepareChangeNextSampleNo handlers.
                Invoker.TryBeginInvoke<string>(OnPrepareChangeNextSampleNo, nextSampleNo);
                return;
            }

            DelegateHelper.RaiseEvent(PrepareChangeNextSampleNo, this, new SingleEventArgs<string>(nextSampleNo));
        }
        #endregion

    }
}
