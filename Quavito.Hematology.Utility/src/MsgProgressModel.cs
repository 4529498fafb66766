/*
 * Extends the message model with a progress indicator. SetStartArgs fixes the value range and the
 * step options once, and may create a wait handle that is signalled either at once or after a
 * countdown of timer ticks. ChangeValue clamps and stores a new value and message, then raises
 * ValueChanged on the UI thread. The timer override handles the start countdown and the
 * one-per-tick auto-increment up to AutoStepMaxValue. Close signals and disposes the wait handle.
 * Shared state is guarded by the base SyncObj lock.
 */
using System;
using System.Threading;
using Quavito.Hematology.Utility;
using System.ComponentModel;

namespace Quavito.Hematology.Utility
{
    public class MsgProgressModel : MsgReportModel, IMsgProgressModel
    {
        /// <summary>
        /// The fraction of the range kept back from auto-stepping, so automatic progress stops
        /// before 100%.
        /// </summary>
        const float KeepPercent = 0.03f;

        private int minValue;
        private int maxValue;
        private bool isCanceling;
        /// <summary>
        /// Non-null only when SetStartArgs was called with syncStart. Waiters block on it until the
        /// start delay ends or the model closes.
        /// </summary>
        private ManualResetEvent startWaitHandle;

        #region event & event arg
        /// <summary>
        /// 值改变事件
        /// </summary>
        public event EventHandler ValueChanged;
        #endregion

        #region CTor
        /// <summary>
        /// show winform
        /// </summary>
        public MsgProgressModel(int identity, IMsgReportView view,
            string caption, string content, MsgPgrsArgs args)
            : base(identity, view, caption, content)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }
            this.GroupType = args.GroupType;
            this.UserCanCancel = args.CanCancel;
            this.Style = args.Style;
        }
        #endregion

        #region IMsgProgressModel Members
        /// <summary>
        /// 返回进度形式
        /// </summary>
        public ProgressType Style { get; set; }
        /// <summary>
        /// 返回用户是否能取消请求
        /// </summary>
        public bool UserCanCancel { get; private set; }
        /// <summary>
        /// 正处于取消状态中
        /// </summary>
        public bool IsUserCanceling
        {
            get
            {
                // Also reports true once the model is closed, so workers polling this flag stop
                // after Close.
                return (this.IsDisposed || this.isCanceling);
            }
            set
            {
                lock (this.SyncObj)
                {
                    // Only true is accepted, and only when cancelling is allowed. Assigning false
                    // never clears an earlier cancel.
                    if (value && this.UserCanCancel)
                    {
                        this.isCanceling = value;
                    }
                }
            }
        }
        /// <summary>
        /// 返回进度条最小值
        /// </summary>
        public int MinValue
        {
            get
            {
                // A negative stored bound reads as 0, so both reported bounds are never negative.
                return this.minValue >= 0 ? this.minValue : 0;
            }
        }
        /// <summary>
        /// 返回进度条最大值
        /// </summary>
        public int MaxValue
        {
            get
            {
                return this.maxValue >= 0 ? this.maxValue : 0;
            }
        }
        
        /// <summary>
        /// 返回自动步进最大值--ManualStep或MaxValue小于0时无效
        /// </summary>
        public int AutoStepMaxValue { get; set; }
        
        /// <summary>
        /// 返回进度条的值是否有效
        /// </summary>
        public bool IsRangeValid
        {
            get
            {
                lock (this.SyncObj)
                {
                    return (this.MinValue >= 0) &&
                        this.MaxValue >= 0;
                }
            }
        }
        /// <summary>
        /// 返回当前进度值
        /// </summary>
        public int CurValue { get; set; }
        /// <summary>
        /// 返回外部进度设置的步进
        /// </summary>
        public int Step { get; set; }
        /// <summary>
        /// 返回是否需要进度条每秒添加指定的步进
        /// </summary>
        public bool IsAutoPerSecAdd { get; set; }
        /// <summary>
        /// 消息内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 返回延时启动的时间--时间不够取消操作
        /// </summary>
        public int DelayStartTime { get; set; }

        /// <summary>
        /// 开始同步等待
        /// </summary>
        public System.Threading.WaitHandle SyncStartWait
        {
            get { return this.startWaitHandle; }
        }
        /// <summary>
        /// 返回是否已经初始化了启动参数
        /// </summary>
        public bool IsInitedStartAgrs { get; private set; }
        /// <summary>
        /// 设置进度启动参数
        /// </summary>
        /// <param name="args">进度参数</param>
        /// <param name="syncStart">是否同步启动--强制非UI线程中开始等待同步</param>
        public void SetStartArgs(MsgStartArgs args, bool syncStart)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            lock (this.SyncObj)
            {
                // Only the first call on a live model takes effect. Later calls and calls after
                // Close return without changes.
                if (this.IsDisposed) return;
                if (this.IsInitedStartAgrs) return;
                this.IsInitedStartAgrs = true;
                // A negative maximum marks an indeterminate range. Through the properties both
                // bounds read as 0, and the negative value is copied into AutoStepMaxValue, which
                // keeps auto-stepping from ever advancing.
                if (args.MaxValue < 0)
                {
                    this.maxValue = args.MaxValue;
                    this.minValue = this.MaxValue;
                    this.AutoStepMaxValue = this.maxValue;
                }
                else
                {
                    this.minValue = args.MinValue;
                    this.maxValue = args.MaxValue;
                    // An inverted range is collapsed by lowering the minimum to the maximum.
                    this.minValue = this.minValue > this.maxValue ?
                        this.maxValue : this.minValue;
                    int distance = this.MaxValue - this.MinValue;
                    // A short positive range stops auto-stepping one below the maximum. Example:
                    // min 0 and max 5 give 4, and min 90 and max 100 give 99.
                    if (distance > 0 && distance <= 10)
                    {
                        this.AutoStepMaxValue = this.MaxValue - 1;
                    }
                    else
                    {
                        // Other ranges stop at 97% of MaxValue, independent of MinValue. Example:
                        // max 100 gives 97, and max 200 gives 194.
                        this.AutoStepMaxValue = (int)decimal.Round(
                            new decimal(this.MaxValue * (1 - KeepPercent)));
                    }
                }
                ISynchronizeInvoke invoker = this.Invoker;
                this.CurValue = this.MinValue;
                this.Step = args.Step;
                this.IsAutoPerSecAdd = args.AutoPerSecAdd;
                this.FmtMsgFunc = args.FmtMsgFunc;
                if (syncStart)
                {
                    this.startWaitHandle = new ManualResetEvent(false);
                }
                // A dialog created while running on the UI thread starts without delay. Otherwise
                // it uses the requested delay. Other styles keep whatever DelayStartTime already
                // holds.
                if (this.Style == ProgressType.Dialog)
                {
                    this.DelayStartTime = (invoker != null && !invoker.InvokeRequired) ?
                        0 : args.DelayTime;
                }
                if (this.DelayStartTime > 0)
                {
                    this.TimerType |= MsgTimerType.DelayStart;
                }
                else
                {
                    // With no delay, the wait handle is signalled immediately. The nested lock on
                    // the same object is re-entrant, so this does not block.
                    this.SetSyncStartHandle();
                }
                if (this.IsAutoPerSecAdd)
                {
                    this.TimerType |= MsgTimerType.AutoStep;
                }
            }
        }
        /// <summary>
        /// 修改ProgressBox的当前值
        /// </summary>
        public void ChangeValue(int curValue)
        {
            // Keeps the current message text while changing only the value.
            this.ChangeValue(curValue, this.Msg);
        }
        /// <summary>
        /// 修改ProgressBox的当前值
        /// </summary>
        /// <param name="content">更新提示消息</param>
        public void ChangeValue(int curValue, string content)
        {
            ISynchronizeInvoke invoker = null;

            lock (this.SyncObj)
            {
                if (this.IsDisposed) return;
                // Clamps into [MinValue, MaxValue]. Example: with range 0–100, 150 becomes 100 and
                // -5 becomes 0.
                this.CurValue = curValue < this.MinValue ? this.MinValue :
                      (curValue > this.MaxValue ? this.MaxValue : curValue);
                this.Msg = string.IsNullOrEmpty(content) ?
                    string.Empty : content;
                // The invoker is captured under the lock, but the event is raised after the lock
                // is released, so handlers can read the model without contending for it.
                invoker = this.Invoker;
            }
            MethodHandle msgHandle = null;
            //如果是UI线程中触发的变化，则立即同步执行
            if (invoker != null && !invoker.InvokeRequired)
            {
                if (msgHandle == null)
                {
                    msgHandle = () => DelegateHelper.RaiseEvent(
                        this.ValueChanged, this);
                }
                // On the UI thread, ValueChanged is raised synchronously, before ChangeValue
                // returns.
                this.TryInvoke(msgHandle);
                return;
            }
            //如果是非UI线程发出的变化，则异步执行
            MethodHandle asyncMsgHandle = null; ;
            if (asyncMsgHandle == null)
            {
                asyncMsgHandle = () => DelegateHelper.RaiseEvent(
                    this.ValueChanged, this);
            }
            // From any other thread, ValueChanged is queued to the UI thread and ChangeValue
            // returns without waiting.
            this.TryBeginInvoke(asyncMsgHandle);
        }
        /// <summary>
        /// 添加每秒自动定时器
        /// </summary>
        public void AddAutoStepTimer()
        {
            // Sets the flag only when auto-stepping was requested in SetStartArgs. This restores
            // stepping after the flag was removed.
            lock (this.SyncObj)
            {
                if (this.IsDisposed) return;
                if (!this.IsAutoPerSecAdd) return;
                this.TimerType |= MsgTimerType.AutoStep;
            }
        }
        #endregion

        #region override
        /// <summary>
        /// 定时器
        /// </summary>
        protected override void OnHandleTimer()
        {
            MethodHandle asyncMsgHandle = null;
            base.OnHandleTimer();
            //Delay start
            if (this.DelayStartTime > 0)
            {
                this.DelayStartTime--;
                if (this.DelayStartTime <= 0)
                {
                    this.SetSyncStartHandle();
                    this.RemoveTimer(MsgTimerType.DelayStart);
                }
            }
            // Auto-stepping proceeds even while the start delay is still counting down.
            if ((this.TimerType & MsgTimerType.AutoStep) != 0)
            {
                //按照每秒自动添加
                if (this.CurValue + 1 <= this.AutoStepMaxValue)
                {
                    this.CurValue += 1;
                    if (asyncMsgHandle == null)
                    {
                        asyncMsgHandle = () => DelegateHelper.RaiseEvent(
                            this.ValueChanged, this);
                    }
                    this.TryBeginInvoke(asyncMsgHandle);
                }
                else
                {
                    this.RemoveTimer(MsgTimerType.AutoStep);
                }
            }
        }
        /// <summary>
        /// 关闭清理
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            // Runs inside Close's lock before IsDisposed is set. A close before the start signal
            // sets the event before disposing it.
            if (this.SyncStartWait != null)
            {
                this.startWaitHandle.Set();
                this.SyncStartWait.Dispose();
            }
        }
        #endregion

        #region private method
        /// <summary>
        /// Checks IsDisposed under the lock, so a timer tick or SetStartArgs call after Close never
        /// touches the disposed handle.
        /// </summary>
        private void SetSyncStartHandle()
        {
            lock (this.SyncObj)
            {
                if (this.startWaitHandle != null && !this.IsDisposed)
                {
                    this.startWaitHandle.Set();
                }
            }
        }
        #endregion
    }
}
