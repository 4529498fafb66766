/*
 * Base message model shared by the prompt and progress variants. It holds identity, caption,
 * message text, group, timer flags and the view's invoker, and it uses itself as the lock object.
 * Derived classes hook timer ticks and closing through the two virtual methods, which run under
 * the lock. Close marks the model disposed exactly once and then raises Closed, on the UI thread
 * when the invoker accepts the call. UI work goes through SwitchThreadWrapper with the view's
 * invoker.
 */
using System;
using System.ComponentModel;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Utility
{
    public class MsgReportModel : IMsgReportModel
    {
        #region private variable
        private Func<IMsgReportModel, string> fmtMsgFunc;
        #endregion

        #region CTor
        public MsgReportModel(int identity, IMsgReportView view,
            string caption, string content)
        {
            this.Identity = identity;
            this.Caption = string.IsNullOrEmpty(caption) ?
                string.Empty : caption;
            this.Msg = string.IsNullOrEmpty(content) ?
                string.Empty : content;
            this.IsDisposed = false;
            this.GroupType = -1;
            this.View = view;
            // Without a view there is no invoker. Every TryInvoke or TryBeginInvoke then passes a
            // null invoker to SwitchThreadWrapper.
            this.Invoker = (view != null) ? view.UInvoker : null;
        }
        #endregion

        #region IMsgReportModel Members
        public event System.EventHandler Closed;

        /// <summary>
        /// 返回对象标识--内部做为Report过滤验证
        /// </summary>
        public int Identity { get; private set; }
        /// <summary>
        /// 数据同步对象，供同步访问Model时使用
        /// 1, 使用Monitor lock
        /// 2, 或使用Mutex等
        /// </summary>
        public object SyncObj
        {
            // Returns the instance itself, so external code locking on the model shares this same
            // lock.
            get { return this; }
        }
        /// <summary>
        /// 对应的UI消息视图，如果为null表示没有对应的Ui对象
        /// </summary>
        public IMsgReportView View { get; private set; }
        /// <summary>
        /// 返回异步线程进行UI操作所需的Invoker
        /// </summary>
        public ISynchronizeInvoke Invoker { get; private set; }
        /// <summary>
        /// 返回最终消息框的标题
        /// </summary>
        public string Caption { get; protected set; }
        /// <summary>
        /// 返回最终消息框的主体内容
        /// </summary>
        public string Msg { get; protected set; }
        /// <summary>
        /// 返回格式化后的消息
        /// </summary>
        public string FmtMsg
        {
            get
            {
                // The formatter receives the model itself, so it can build text from the current
                // state. Without one, the plain message is returned.
                return (this.fmtMsgFunc != null) ?
                    this.fmtMsgFunc(this) : this.Msg;
            }
        }
        /// <summary>
        /// 返回格式化消息方法
        /// </summary>
        public Func<IMsgReportModel, string> FmtMsgFunc
        {
            get { return this.fmtMsgFunc; }
            protected set { this.fmtMsgFunc = value; }
        }
        /// <summary>
        /// 返回异常结束时提示的消息
        /// </summary>
        public string ExceptionEndTipMsg { get; private set; }

        /// <summary>
        /// 返回模型是否释放
        /// </summary>
        public bool IsDisposed { get; private set; }
        /// <summary>
        /// 定时器类型
        /// </summary>
        public MsgTimerType TimerType { get; protected set; }

        /// <summary>
        /// 在创建UI的线程上同步执行
        /// </summary>
        public bool TryInvoke(MethodHandle method)
        {
            return SwitchThreadWrapper.TryInvoke(Invoker, method);
        }
        /// <summary>
        /// 在创建UI的线程上异步执行
        /// </summary>
        public bool TryBeginInvoke(MethodHandle method)
        {
            return SwitchThreadWrapper.TryBeginInvoke(Invoker, method);
        }
        /// <summary>
        /// 组类型--跨线程报告
        /// </summary>
        public int GroupType { get; protected set; }
        /// <summary>
        /// 处理定时器
        /// </summary>
        public void HandleTimer()
        {
            lock (this.SyncObj)
            {
                // Ticks after Close are ignored. Otherwise derived timer logic runs while the lock
                // is held.
                if (this.IsDisposed) return;
                this.OnHandleTimer();
            }
        }
        /// <summary>
        /// 移除指定的定时器
        /// </summary>
        /// <param name="timerType"></param>
        public void RemoveTimer(MsgTimerType timerType)
        {
            lock (this.SyncObj)
            {
                // Clears only the given flag bits and leaves the others set.
                this.TimerType &= ~timerType;
            }
        }
        /// <summary>
        /// 正常关闭
        /// </summary>
        public void Close()
        {
            lock (this.SyncObj)
            {
                // A second Close returns here, so OnClose and the Closed event happen at most
                // once.
                if (this.IsDisposed) return;
                // OnClose runs before IsDisposed is set, so derived cleanup still sees a live
                // model.
                this.OnClose();
                this.IsDisposed = true;
            }
            //switch to UIThread
            if (!this.TryBeginInvoke(new MethodHandle(OnDoClosed)))
            {
                this.OnDoClosed();
            }
        }
        /// <summary>
        /// 异常关闭
        /// </summary>
        public void Close(string expMsg)
        {
            lock (this.SyncObj)
            {
                if (this.IsDisposed) return;
                // Records a tip text for an abnormal close before closing. It is stored only if no
                // earlier Close has run.
                this.ExceptionEndTipMsg = string.IsNullOrEmpty(expMsg) ?
                    string.Empty : expMsg;
                this.OnClose();
                this.IsDisposed = true;
            }
            //switch to UIThread
            if (!this.TryBeginInvoke(new MethodHandle(this.OnDoClosed)))
            {
                this.OnDoClosed();
            }
        }
        #endregion

        #region protected virtual method
        protected virtual void OnHandleTimer() { }
        protected virtual void OnClose() { }
        #endregion

        #region private method
        protected void OnDoClosed()
        {
            // Raises the Closed event with the model as the sender.
            DelegateHelper.RaiseEvent(this.Closed, this);
        }
        #endregion
    }
}
