/*
 * Manages modal questions, tip messages and progress dialogs shown through one IMsgReportView.
 * Entries are keyed by an integer identity. tasks maps each identity to its live model; timerTasks
 * holds those models whose TimerType is not None. A one-second non-reentrant timer created in Init
 * walks timerTasks, calls HandleTimer on each model and acts on timers that just cleared. A
 * cleared ask timeout closes the model; a cleared delayed start shows the progress view. Calls
 * into the view go through SwitchThreadWrapper with the model's Invoker. Progress work runs
 * PrepareWork, then BeginWork or SyncBeginWork, then EndWork. The reporter's SyncObj is always
 * taken before a model's SyncObj, and models are closed only after the reporter lock is released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 消息管理信道对象
    /// </summary>
    public class MsgReporter : IMsgReporter
    {
        public const int DefautGroup = -1;
        /// <summary>
        /// Tip messages all share identity -1 and are never stored in tasks or timerTasks.
        /// </summary>
        private const int DefautTipMsgId = -1;

        /// <summary>
        /// The constructor is public, so instances other than this shared one can be created.
        /// </summary>
        private static readonly MsgReporter instance = new MsgReporter();
        private object syncObj = new object();
        private IMsgReportView view;
        private Dictionary<int, MsgReportModel> tasks = new Dictionary<int, MsgReportModel>();
        /// <summary>
        /// Subset of tasks; a model appears here only while it has at least one active timer type.
        /// </summary>
        private Dictionary<int, MsgReportModel> timerTasks = new Dictionary<int, MsgReportModel>();
        private MRNoreentrancyTimer timer;

        /// <summary>
        /// 构造函数
        /// </summary>
        public MsgReporter() { }

        /// <summary>
        /// 获取单例实例
        /// </summary>
        public static IMsgReporter Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 获取初始化状态
        /// </summary>
        public bool IsInitialized { get; private set; }

        /// <summary>
        /// 获取同步对象
        /// </summary>
        public object SyncObj
        {
            get { return syncObj; }
        }

        /// <summary>
        /// 获取消息报告视图
        /// </summary>
        public IMsgReportView View
        {
            get { return view; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="uiview">视图对象</param>
        /// <returns>指示是否执行了初始化的状态</returns>
        public bool Init(IMsgReportView uiview)
        {
            // A null view returns false without taking the lock.
            if (uiview == null) { return false; }

            lock (SyncObj)
            {
                // A second Init while a view is set returns false and leaves state unchanged.
                // After Uninit, view and timer are null again, so Init works once more.
                if (view != null) { return false; }
                if (timer == null)
                {
                    // First tick after 1000 ms, then every 1000 ms. A tick that arrives while
                    // OnTimer is still running is dropped by MRNoreentrancyTimer.
                    timer = new MRNoreentrancyTimer(OnTimer, null, 1000, 1000);
                }
                view = uiview;
                IsInitialized = true;
            }

            return true;
        }

        /// <summary>
        /// 反初始化
        /// </summary>
        public void Uninit()
        {
            // Uninit disposes the timer, clears the view and closes every model; Init may be
            // called again afterwards.
            Dispose();
        }

        /// <summary>
        /// 获取某消息标识对应的消息模型
        /// </summary>
        /// <param name="identity">消息标识</param>
        /// <returns>消息模型对象</returns>
        public IMsgReportModel GetMsgModel(int identity)
        {
            MsgReportModel result = null;

            lock (SyncObj)
            {
                // Returns null for an unknown identity.
                tasks.TryGetValue(identity, out result);
                return result;
            }
        }

        /// <summary>
        /// 清空消息与任务
        /// </summary>
        public void Clear()
        {
            List<MsgReportModel> wokings = new List<MsgReportModel>();

            // Models are copied out under the lock and closed after it is released, so Close never
            // runs while the reporter lock is held. Unlike Dispose, the view and timer are kept.
            lock (SyncObj)
            {
                wokings.AddRange(tasks.Values);
                timerTasks.Clear();
                tasks.Clear();
            }

            foreach (MsgReportModel working in wokings)
            {
                working.Close();
            }
        }

        /// <summary>
        /// 阻塞请求
        /// </summary>
        /// <param name="identity">消息标识</param>
        /// <param name="args">询问参数</param>
        /// <returns></returns>
        public AskResult Ask(int identity, MsgAskArgs args)
        {
            if (args == null) { throw new ArgumentNullException("args"); }

            MsgAskModel model = null;
            MsgReportModel working = null;

            lock (SyncObj)
            {
                model = new MsgAskModel(identity, view, args.Caption,
                    args.Content, args);
                // A zero TimeOut returns the model's initial Result immediately, without
                // registering or showing anything.
                if (model.TimeOut == 0)
                {
                    return model.Result;
                }

                // An existing model under the same identity is replaced. Its timer entry goes now,
                // and it is closed at the end of the lock, after the new model is in place.
                if (tasks.TryGetValue(identity, out working))
                {
                    timerTasks.Remove(identity);
                }
                tasks[identity] = model;
                lock (model.SyncObj)
                {
                    // Registers for timer ticks only when the new model has active timers, such as
                    // an ask timeout.
                    if (model.TimerType != MsgTimerType.None)
                    {
                        timerTasks[identity] = model;
                    }
                }
            }
            if (working != null)
            {
                working.Close();
            }
            // TryInvoke waits for OnAsk, which stores the view's answer in model.Result.
            TryInvoke(model, () =>
            {
                OnAsk(model);
            });
            // EndWork unregisters the model only if it is still the one stored under its identity,
            // then closes it. Result is read afterwards.
            EndWork(model);
            return model.Result;
        }

        /// <summary>
        /// 提示消息
        /// </summary>
        /// <param name="content">消息内容</param>
        public void ShowTipMsg(string content)
        {
            // The tip model is never registered, so it has no timers and needs no EndWork.
            MsgReportModel model = new MsgReportModel(DefautTipMsgId, view, string.Empty,
                content);
            TryInvoke(model, () =>
            {
                OnShowTipMsg(model);
            });
        }

        /// <summary>
        /// 准备启动阻塞进度消息，不会立即弹出进度消息框
        /// </summary>
        /// <param name="identity"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public IMsgProgressModel PrepareWork(int identity, MsgPgrsArgs args)
        {
            // Null args returns null here, whereas Ask throws.
            if (args == null) { return null; }

            MsgProgressModel model;
            lock (SyncObj)
            {
                // Unlike Ask, an identity already in use is not replaced; null is returned.
                if (tasks.ContainsKey(identity))
                {
                    return null;
                }

                model = new MsgProgressModel(identity, view, args.Caption,
                    args.Content, args);

                // Registered but not yet in timerTasks, and nothing is shown until BeginWork or
                // SyncBeginWork.
                tasks[identity] = model;
                return model;
            }
        }

        /// <summary>
        /// 撤消工作
        /// </summary>
        /// <param name="model"></param>
        public void CancelWork(IMsgProgressModel model)
        {
            MsgProgressModel pgrssModel = model as MsgProgressModel;
            if (pgrssModel != null)
            {
                // Only sets the flag; the work itself must poll IsWorkCanceled and stop.
                pgrssModel.IsUserCanceling = true;
            }
        }

        /// <summary>
        /// 指定的模型对应的工作是否已经被撤消
        /// </summary>
        /// <param name="model"></param>
        public bool IsWorkCanceled(IMsgProgressModel model)
        {
            // A null model counts as canceled, so loops polling this stop.
            return model == null ? true : model.IsUserCanceling;
        }

        /// <summary>
        /// 异步启动阻塞进度消息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="args"></param>
        public void BeginWork(IMsgProgressModel model, MsgStartArgs args)
        {
            if (model == null) { return; }
            if (args == null) { throw new ArgumentNullException("args"); }
            // A null model is ignored, but null args throws. The false flag makes the view call
            // asynchronous.
            OnDoBeginWork(model, args, false);
        }

        /// <summary>
        /// 同以开始执行阻塞消息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="args"></param>
        public void SyncBeginWork(IMsgProgressModel model, MsgStartArgs args)
        {
            if (model == null) { return; }
            if (args == null) { throw new ArgumentNullException("args"); }
            // Blocks the caller until the view call returns, including any delayed-start wait.
            OnDoBeginWork(model, args, true);
        }

        /// <summary>
        /// 报告工作进度
        /// </summary>
        /// <param name="model">工作模型</param>
        /// <param name="curValue">当前完成的值</param>
        public void ReportWork(IMsgProgressModel model, int curValue)
        {
            MsgProgressModel pgrssModel = model as MsgProgressModel;
            // Models of any other type are ignored.
            if (pgrssModel != null)
            {
                pgrssModel.ChangeValue(curValue);
            }
        }

        /// <summary>
        /// 报告工作进度
        /// </summary>
        /// <param name="model">工作模型</param>
        /// <param name="curValue">当前完成的值</param>
        /// <param name="content">当前工作的提示文字</param>
        public void ReportWork(IMsgProgressModel model, int curValue,
            string content)
        {
            MsgProgressModel pgrssModel = model as MsgProgressModel;
            if (pgrssModel != null)
            {
                pgrssModel.ChangeValue(curValue, content);
            }
        }

        /// <summary>
        /// 暂停工作
        /// </summary>
        /// <param name="model"></param>
        public void PauseWork(IMsgProgressModel model)
        {
            if (model == null) { return; }
            MsgReportModel reportModel = GetMsgModel(model.Identity) as MsgReportModel;
            // Acts only on the exact model stored under its identity, so a stale model cannot
            // pause a newer one. Its timerTasks entry stays until a tick finds TimerType is None.
            if (reportModel == null || (object)reportModel != model) { return; }
            reportModel.RemoveTimer(MsgTimerType.AutoStep);
        }

        /// <summary>
        /// 暂停一组工作
        /// </summary>
        /// <param name="groupType"></param>
        public void PauseGroup(int groupType)
        {
            // The lock is held for the whole scan, so no model can be added or removed mid-walk.
            lock (SyncObj)
            {
                MsgProgressModel model;
                foreach (MsgReportModel oth in tasks.Values)
                {
                    model = oth as MsgProgressModel;
                    if (model == null) { continue; }
                    if (model.GroupType != groupType) { continue; }
                    oth.RemoveTimer(MsgTimerType.AutoStep);
                }
            }
        }

        /// <summary>
        /// 继续工作
        /// </summary>
        /// <param name="model"></param>
        public void ResumeWork(IMsgProgressModel model)
        {
            if (model == null) { return; }
            lock (SyncObj)
            {
                MsgReportModel other = null;
                // Reference equality rejects a stale model whose identity has since been reused.
                if (!tasks.TryGetValue(model.Identity, out other)
                    || (object)other != model) { return; }
                MsgProgressModel progressModel = other as MsgProgressModel;
                if (progressModel == null) { return; }
                lock (progressModel.SyncObj)
                {
                    progressModel.AddAutoStepTimer();
                    // Re-registers for ticks only if the AutoStep timer actually took effect and
                    // the model is still open.
                    if (!progressModel.IsDisposed && progressModel.TimerType != MsgTimerType.None)
                    {
                        timerTasks[progressModel.Identity] = progressModel;
                    }
                }
            }
        }

        /// <summary>
        /// 继续工作
        /// </summary>
        /// <param name="groupType"></param>
        public void ResumeGroup(int groupType)
        {
            lock (SyncObj)
            {
                MsgProgressModel model;
                foreach (KeyValuePair<int, MsgReportModel> oth in tasks)
                {
                    model = oth.Value as MsgProgressModel;
                    if (model == null) { continue; }
                    if (model.GroupType != groupType) { continue; }
                    // Same steps as ResumeWork, applied to each progress model in the group under
                    // the reporter lock.
                    lock (model.SyncObj)
                    {
                        model.AddAutoStepTimer();
                        if (!model.IsDisposed && model.TimerType != MsgTimerType.None)
                        {
                            timerTasks[model.Identity] = model;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 阻塞工作的正常结束
        /// </summary>
        /// <param name="model"></param>
        public void EndWork(IMsgReportModel model)
        {
            // Normal end is an exceptional end with an empty message.
            ExceptionEndWork(model, string.Empty);
        }

        /// <summary>
        /// 阻塞工作的异常结束
        /// </summary>
        /// <param name="model"></param>
        /// <param name="exceptionMsg"></param>
        public void ExceptionEndWork(IMsgReportModel model, string exceptionMsg)
        {
            MsgReportModel reportModel = model as MsgReportModel;
            if (reportModel == null) { return; }

            MsgReportModel working;
            lock (SyncObj)
            {
                working = null;
                // Removes the entry only if it is this exact model. A stale model is still closed
                // below without touching the newer entry.
                if (tasks.TryGetValue(model.Identity, out working) && (object)working == model)
                {
                    timerTasks.Remove(model.Identity);
                    tasks.Remove(model.Identity);
                }
            }

            // Closed outside the reporter lock.
            reportModel.Close(exceptionMsg);
        }

        /// <summary>
        /// 一次性终止一组工作
        /// </summary>
        /// <param name="groupType"></param>
        /// <param name="exceptionMsg"></param>
        public void EndWorks(int groupType, string exceptionMsg)
        {
            IEnumerable<KeyValuePair<int, MsgReportModel>> models;

            lock (syncObj)
            {
                // ToList takes a snapshot, because removing from tasks while enumerating the Where
                // query would throw.
                models = tasks.Where(t => t.Value.GroupType == groupType).ToList();
                if (models != null)
                {
                    foreach (KeyValuePair<int, MsgReportModel> t in models)
                    {
                        timerTasks.Remove(t.Key);
                        tasks.Remove(t.Key);
                    }
                }
            }
            if (models != null)
            {
                foreach (KeyValuePair<int, MsgReportModel> model in models)
                {
                    // Already-disposed models are skipped rather than closed twice.
                    if (!model.Value.IsDisposed)
                    {
                        model.Value.Close(exceptionMsg);
                    }
                }
            }
        }

        /// <summary>
        /// 销毁
        /// </summary>
        protected virtual void Dispose()
        {
            List<MsgReportModel> wokings = new List<MsgReportModel>();

            lock (SyncObj)
            {
                // Clearing view makes OnStartWork ignore any pending start for models created
                // against the old view.
                IsInitialized = false;
                view = null;
                wokings.AddRange(tasks.Values);
                timerTasks.Clear();
                tasks.Clear();
                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }
            }
            foreach (MsgReportModel working in wokings)
            {
                working.Close();
            }
        }

        // 同步滴执行方法
        private static bool TryInvoke(MsgReportModel model, MethodHandle method)
        {
            // The bool result is ignored by every caller in this class.
            return SwitchThreadWrapper.TryInvoke(model.Invoker, method);
        }

        // 异步调用方法
        private static bool TryBeginInvoke(MsgReportModel model, MethodHandle method)
        {
            return SwitchThreadWrapper.TryBeginInvoke(model.Invoker, method);
        }

        // 阻塞方法
        private static void OnAsk(MsgAskModel model)
        {
            IMsgReportView view = model.View;
            // Skips silently when the model has no view or was closed first, leaving Result
            // unchanged.
            if (view == null || model.IsDisposed) { return; }
            model.Result = view.Ask(model);
        }

        // 提示
        private static void OnShowTipMsg(MsgReportModel model)
        {
            IMsgReportView view = model.View;
            if (view == null || model.IsDisposed) { return; }
            view.ShowTip(model);
        }

        // 开始工作
        private void OnStartWork(MsgProgressModel model)
        {
            IMsgReportView view = model.View;
            // A model whose view is no longer the reporter's current view, for example after
            // Uninit, is not shown.
            if (view == null || model.IsDisposed || (object)view != this.view)
            {
                return;
            }
            // Any style other than the two custom ones is shown as a dialog.
            switch (model.Style)
            {
                case ProgressType.NoBlockCustom:
                    view.ShowNoBlockModel(model);
                    break;
                case ProgressType.UserCustom:
                    view.ShowUserCustomModel(model);
                    break;
                default:
                    view.ShowDialogModel(model);
                    break;
            }
        }

        // 定时器
        private void OnDoTimerArrived(KeyValuePair<int, MsgReportModel> item, MsgTimerType arrivedType)
        {
            // arrivedType holds only timer bits that were set before HandleTimer and cleared by
            // it. An expired ask timeout closes the question.
            if ((arrivedType & MsgTimerType.AskTimeOut) != MsgTimerType.None)
            {
                item.Value.Close();
            }

            if ((arrivedType & MsgTimerType.DelayStart) != MsgTimerType.None)
            {
                MethodHandle invoker = null;
                MsgProgressModel model = item.Value as MsgProgressModel;
                // A model with a SyncStartWait handle is left to the thread waiting in
                // OnDoBeginWork. Others are posted asynchronously so the timer thread does not
                // block on the view.
                if (model != null && !model.IsDisposed && model.SyncStartWait == null)
                {
                    TryBeginInvoke(item.Value, invoker ?? (invoker = () => OnStartWork(model)));
                }
            }
        }

        // 定时器事件处理器
        private void OnTimer(object state)
        {
            List<int> removes = null;
            MsgTimerType timerType, arrivedType;

            lock (SyncObj)
            {
                removes = null;
                foreach (KeyValuePair<int, MsgReportModel> item in timerTasks)
                {
                    lock (item.Value.SyncObj)
                    {
                        // For example, if TimerType was AskTimeOut plus AutoStep and HandleTimer
                        // leaves only AutoStep, then arrivedType is AskTimeOut.
                        timerType = item.Value.TimerType;
                        item.Value.HandleTimer();
                        arrivedType = timerType & ~item.Value.TimerType;

                        OnDoTimerArrived(item, arrivedType);

                        // Keys are collected and removed after the loop, because timerTasks cannot
                        // be modified while it is being enumerated.
                        if (item.Value.IsDisposed || item.Value.TimerType == MsgTimerType.None)
                        {
                            removes = removes ?? new List<int>();
                            removes.Add(item.Key);
                        }
                    }
                }

                if (removes != null)
                {
                    foreach (int removeKey in removes)
                    {
                        MsgReportModel model = timerTasks[removeKey];
                        lock (model.SyncObj)
                        {
                            // State is rechecked under the model lock. A model with no timers
                            // leaves timerTasks; a disposed model also leaves tasks.
                            if (model.TimerType == MsgTimerType.None)
                            {
                                timerTasks.Remove(removeKey);
                            }
                            if (model.IsDisposed)
                            {
                                tasks.Remove(removeKey);
                                timerTasks.Remove(removeKey);
                            }
                        }
                    }
                }
            }
        }

        // 开始工作
        private void OnDoBeginWork(IMsgProgressModel srcmodel, MsgStartArgs args, bool sync)
        {
            MsgProgressModel model = null;
            bool isWaitDelay;
            lock (SyncObj)
            {
                // GetMsgModel takes SyncObj again; this is allowed because Monitor locks are
                // reentrant on the same thread.
                model = GetMsgModel(srcmodel.Identity) as MsgProgressModel;
                if (model == null || model != srcmodel) { return; }

                lock (model.SyncObj)
                {
                    if (model.IsDisposed) { return; }

                    // SetStartArgs sets the delay and timer state, so registration must follow it.
                    model.SetStartArgs(args, sync);

                    isWaitDelay = model.DelayStartTime > 0;
                    if (model.TimerType != MsgTimerType.None)
                    {
                        timerTasks[model.Identity] = model;
                    }
                }
            }

            // An ObjectDisposedException raised in this block, such as from waiting on a disposed
            // handle, ends the call without showing anything.
            try
            {
                // An asynchronous start with a delay returns here; the DelayStart tick in
                // OnDoTimerArrived shows the view later.
                if (!sync && isWaitDelay) { return; }
                WaitHandle handle = model.SyncStartWait;
                if (sync && isWaitDelay && handle != null)
                {
                    // A synchronous start with a delay blocks the caller until SyncStartWait is
                    // signaled.
                    handle.WaitOne();
                }
                // A model closed while waiting is not shown.
                if (model.IsDisposed) { return; }
                if (sync)
                {
                    TryInvoke(model, () => OnStartWork(model));
                }
                else
                {
                    TryBeginInvoke(model, () => OnStartWork(model));
                }
            }
            catch (ObjectDisposedException) { }
        }
    }
}
