/*
 * Mirrors a host controller's state for the UI: it subscribes to the controller's sample,
 * work-state and host-info events and re-raises its own change events. Each handler first checks
 * the optional thread wrapper and, when needed, re-posts itself so the real work runs on the
 * wrapper's thread. A state change is dispatched through a table of per-state handlers that clear
 * or reload the base and work info and set the fault text. Availability is true only in the
 * Working state. Init must run before the controller-backed members are used.
 */
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.HostClient
{
    public class HostViewModel : IHostViewModel
    {
        #region Fields

        /// <summary>
        /// Host controller supplied by Init; null until then, so NextSampleInfo and event wiring
        /// depend on Init having run.
        /// </summary>
        private IHostController hc;
        /// <summary>
        /// Optional thread wrapper; when null, every handler runs directly on the calling thread.
        /// </summary>
        private SwitchThreadWrapper invoker;

        private string faultTips;

        #endregion

        #region Event Members

        /// <summary>
        /// 可使用性状态发生变化事件
        /// </summary>
        public event EventHandler CanAppUsedChanged;

        /// <summary>
        /// 下一个样本信息修改事件
        /// </summary>
        public event EventHandler NextSampleChanged;

        /// <summary>
        /// 故障提示改变事件
        /// </summary>
        public event EventHandler FaultTipsChanged;

        /// <summary>
        /// 主机信息发生变化事件
        /// </summary>
        public event EventHandler HostInfoChanged;

        /// <summary>
        /// 最小显示模式发生改变
        /// </summary>
        public event EventHandler MinShowModelChanged;

        #endregion

        #region Work State Handles

        /// <summary>
        /// Maps each host work state to the handler OnWorkStateChanged runs for it; a state with no
        /// entry only updates CanAppUsed.
        /// </summary>
        private Dictionary<HostWorkState, MethodHandle> workStateHandleTable = new Dictionary<HostWorkState, MethodHandle>();

        #endregion

        #region Constructors

        /// <summary>
        /// 构造函数
        /// </summary>
        public HostViewModel()
        {
            BaseInfo = new HostBaseInfo();
            WorkInfo = new HostWorkInfo();

            // Fills the state table before any controller event can arrive, since events are only
            // subscribed later in Init.
            InitWorkStateHandleTable();

            faultTips = string.Empty;
        }

        #endregion

        #region Properites

        /// <summary>
        /// 可使用性
        /// </summary>
        public bool CanAppUsed
        {
            get;
            private set;
        }

        /// <summary>
        /// 展示的名称
        /// </summary>
        public string ShowName
        {
            get
            {
                // Null or empty names become empty and others are trimmed, so "  A1 " shows as
                // "A1".
                string showName = this.BaseInfo.Name;
                showName = string.IsNullOrEmpty(showName) ? string.Empty : showName.Trim();

                return showName;
            }
        }

        /// <summary>
        /// 基本信息
        /// </summary>
        public HostBaseInfo BaseInfo
        {
            get;
            internal set;
        }

        /// <summary>
        /// 工作信息
        /// </summary>
        public HostWorkInfo WorkInfo
        {
            get;
            internal set;
        }

        /// <summary>
        /// 下一个样本信息
        /// </summary>
        public NextSampleInfo NextSampleInfo
        {
            get
            {
                // Read straight from the controller, so it is valid only after Init has set it.
                return this.hc.NextSampleInfo;
            }
        }

        /// <summary>
        /// 故障提示信息
        /// </summary>
        public string FaultTips
        {
            get
            {
                return this.faultTips;
            }
            private set
            {
                // Null is stored as empty so readers never see null, and the reference is swapped
                // atomically.
                System.Threading.Interlocked.Exchange(ref faultTips, string.IsNullOrEmpty(value) ? string.Empty : value);
            }
        }

        /// <summary>
        /// 是否为最小显示模式
        /// </summary>
        public bool IsMinShowModel
        {
            get;
            internal set;
        }

        /// <summary>
        /// 界面消息切换对象
        /// </summary>
        protected SwitchThreadWrapper Invoker
        {
            get
            {
                return this.invoker;
            }
        }

        /// <summary>
        /// 是否需要Invoke
        /// </summary>
        protected bool InvokeRequired
        {
            get
            {
                // Without a wrapper there is no thread to marshal to, so callers run their work
                // inline.
                if (this.invoker == null)
                {
                    return false;
                }

                return this.invoker.InvokeRequired;
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="hostController"></param>
        internal void Init(IHostController hostController, SwitchThreadWrapper wrapper)
        {
            if (hostController == null)
            {
                throw new ArgumentNullException("hostController");
            }

            this.hc = hostController;
            this.invoker = wrapper;
            // Subscribes only after the controller and wrapper are stored, because the handlers
            // use both.
            RegisterEvents();
        }

        /// <summary>
        /// 改变故障提示
        /// </summary>
        internal void ChangeFaultTips(string faultMsg)
        {
            if (InvokeRequired)
            {
                // Posts the same call asynchronously to the wrapper's thread and returns, so the
                // field and event are only touched there.
                Invoker.TryBeginInvoke<string>(new MethodHandle<string>(ChangeFaultTips), faultMsg);
                return;
            }

            FaultTips = faultMsg;
            DelegateHelper.RaiseEvent(FaultTipsChanged, this);
        }

        /// <summary>
        /// 改变MinShowModel参数
        /// </summary>
        /// <param name="minShow"></param>
        internal void ChangeMinShowModel(bool minShow)
        {
            if (InvokeRequired)
            {
                // Same re-posting pattern as ChangeFaultTips, keeping the flag change and event on
                // the wrapper's thread.
                Invoker.TryBeginInvoke<bool>(new MethodHandle<bool>(ChangeMinShowModel), minShow);
                return;
            }

            this.IsMinShowModel = minShow;
            DelegateHelper.RaiseEvent(MinShowModelChanged, this);
        }

        #endregion

        #region Inner Functions

        private void InitWorkStateHandleTable()
        {
            this.workStateHandleTable.Add(HostWorkState.None, OnHandleWorkNoneStateEvent);
            this.workStateHandleTable.Add(HostWorkState.WaitHost, OnHandleWorkWaitHostStateEvent);
            this.workStateHandleTable.Add(HostWorkState.PrepareHost, OnHandleWorkPrepareStateEvent);
            this.workStateHandleTable.Add(HostWorkState.Working, OnHandleWorkWorkingStateEvent);
            this.workStateHandleTable.Add(HostWorkState.Exception, OnHandleWorkExceptionStateEvent);
        }

        private void ClearModel()
        {
            this.BaseInfo.Clear();
            this.WorkInfo.Clear();
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegisterEvents()
        {
            // Removing the handlers first means calling Init again with the same controller does
            // not subscribe them twice.
            UnregisteEvents();

            this.hc.NextSampleChanged += OnNextSampleChanged;
            this.hc.WorkStateChanged += OnWorkStateChanged;
            this.hc.HostInfoChanged += OnHostInfoChanged;
        }

        /// <summary>
        /// 注销事件
        /// </summary>
        private void UnregisteEvents()
        {
            this.hc.NextSampleChanged -= OnNextSampleChanged;
            this.hc.WorkStateChanged -= OnWorkStateChanged;
            this.hc.HostInfoChanged -= OnHostInfoChanged;
        }

        private void UpdateByHC()
        {
            // Copies the controller's current host info into BaseInfo and rebuilds WorkInfo's
            // model list from its analyze-model string.
            HostNativeMethods.HostInfo localInfo = this.hc.BaseInfo;

            // 基本信息
            this.BaseInfo.SerialNo = localInfo.SerialNo;
            this.BaseInfo.Name = localInfo.Name;
            this.BaseInfo.Versions = localInfo.Versions;

            // 工作信息
            this.WorkInfo.CanAutoQuery = localInfo.CanAutoQuery;
            // The list is cleared before parsing, so an empty or blank model string leaves it
            // empty.
            this.WorkInfo.OptsModels.Clear();
            
            string modelStr = localInfo.OptsAnalyzeModel;
            char[] modelSpliter = ModelStyleConstDefine.ModelSpliter;
            string enlargeStyle = ModelStyleConstDefine.EnlargeStyle;
            string defaultStyle = ModelStyleConstDefine.DefaultStyle;

            modelStr = string.IsNullOrEmpty(modelStr) ? string.Empty : modelStr.Trim();
            // Splits into model nodes; each node is split again into a name and an optional style
            // part.
            string[] modelArray = modelStr.Split(modelSpliter, StringSplitOptions.RemoveEmptyEntries);
            if (modelArray == null || modelArray.Length <= 0)
            {
                return;
            }

            foreach (string modelNode in modelArray)
            {
                char[] styleSpliter = ModelStyleConstDefine.StyleSpliter;
                string[] styleArray = modelNode.Split(styleSpliter, StringSplitOptions.RemoveEmptyEntries);
                if (styleArray == null
                    || styleArray.Length <= 0
                    || string.IsNullOrEmpty(styleArray[0]))
                {
                    // A node whose name part is empty is skipped rather than added.
                    continue;
                }

                string style = styleArray.Length >= 2 ? styleArray[1] : string.Empty;
                AnalyzeModelNode node = new AnalyzeModelNode();

                node.ModelName = styleArray[0];
                // Style flags are case-insensitive substring matches: a style part containing the
                // enlarge marker sets IsEnlarged, and one containing the default marker sets
                // IsDefault.
                node.IsEnlarged = style.IndexOf(enlargeStyle, StringComparison.CurrentCultureIgnoreCase) >= 0;
                node.IsDefault = style.IndexOf(defaultStyle, StringComparison.CurrentCultureIgnoreCase) >= 0;
                // A node is kept as default only when the host cannot auto-query; with
                // CanAutoQuery true no node is default.
                node.IsDefault = node.IsDefault && !localInfo.CanAutoQuery;
                this.WorkInfo.OptsModels.Add(node);
            }
        }

        private void OnWorkStateChanged(object sender, SingleEventArgs<HostWorkState> e)
        {
            if (InvokeRequired)
            {
                // Re-posts the event with its original sender and arguments so the whole state
                // change runs on the wrapper's thread.
                Invoker.TryBeginInvoke(new EventHandler<SingleEventArgs<HostWorkState>>(OnWorkStateChanged), sender, e);
                return;
            }

            MethodHandle method = null;
            // Captured before the handler runs so the change test below compares the previous and
            // new availability.
            bool oldCanAppUsed = this.CanAppUsed;

            if (this.workStateHandleTable.TryGetValue(e.ArgValue, out method) && method != null)
            {
                // Runs synchronously here, so the fault text and model are updated before
                // CanAppUsedChanged fires.
                method();
            }

            // 设置可使用性
            this.CanAppUsed = e.ArgValue == HostWorkState.Working;

            // 通知可使用性改变
            if (oldCanAppUsed != this.CanAppUsed)
            {
                // Raised only on an actual transition, so repeated identical states produce no
                // event.
                DelegateHelper.RaiseEvent(CanAppUsedChanged, this);
            }
        }

        private void OnHandleWorkNoneStateEvent()
        {
            // No host connection: the model is emptied and a communication-error text is shown.
            ClearModel();
            ChangeFaultTips(ResManager.GetStrOrId("IDS_ERR_COMPUTER_COMMUNICATION_ERROR"));
        }

        private void OnHandleWorkWaitHostStateEvent()
        {
            ClearModel();
            ChangeFaultTips(ResManager.GetStrOrId("IDS_ERR_COMPUTER_COMMUNICATION_ERROR"));
        }

        private void OnHandleWorkPrepareStateEvent()
        {
            // Clears the model while data is being synchronized to the host and shows a matching
            // status text.
            ClearModel();
            ChangeFaultTips(ResManager.GetStrOrId("IDS_COMM_SYNCDATA_TOHOST"));
        }

        private void OnHandleWorkWorkingStateEvent()
        {
            // Host info is reloaded from the controller and the fault text is cleared, which
            // raises FaultTipsChanged with an empty text.
            UpdateByHC();
            ChangeFaultTips(string.Empty);
        }

        private void OnHandleWorkExceptionStateEvent()
        {
            // Host info is still loaded so it can be shown, together with a version-mismatch text.
            UpdateByHC();
            ChangeFaultTips(ResManager.GetStrOrId("IDS_ERR_COMPUTER_VERSION_NOTMATCHING"));
        }

        private void OnNextSampleChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoker.TryBeginInvoke(new EventHandler(OnNextSampleChanged), sender, e);
                return;
            }

            DelegateHelper.RaiseEvent(NextSampleChanged, this);
        }

        private void OnHostInfoChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoker.TryBeginInvoke(new EventHandler(OnHostInfoChanged), sender, e);
                return;
            }

            // Reloads the model before notifying, so listeners see the new values.
            UpdateByHC();
            DelegateHelper.RaiseEvent(HostInfoChanged, this);
        }

        #endregion
    }
}
