/*
 * Relays prompts, messages and progress events from worker code to the thread behind an
 * ISynchronizeInvoke, usually a form, through a SwitchThreadWrapper. A dictionary keyed by
 * progress ID holds one ProgressData per task and is only touched inside handlers and delegates
 * sent through that wrapper. A task starts with PrepareWork, which creates its entry; begin,
 * report, pause and resume calls then update it and raise the matching event, and an end call
 * removes it. CancelWork only marks the entry, which workers poll with IsCanceled. Send methods go
 * through the wrapper's TryInvoke, while Post methods queue with BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.HostClient
{
    public class MsgReporter : IMsgReporter
    {
        /// <summary>
        /// 构造器。
        /// </summary>
        /// <param name="invoker">同步调用的ISynchronizeInvoke对象，通常为Form</param>
        public MsgReporter(ISynchronizeInvoke invoker)
        {
            // A null invoker is rejected because every event and every ProgressList access is
            // routed through it.
            if (invoker == null)
            {
                throw new ArgumentNullException("invoker");
            }

            //设置同步进度报告UI操作对象。
            this.Invoker = new SwitchThreadWrapper(invoker);
        }

        /// <summary>
        /// 在显示模态窗口之前发生。
        /// </summary>
        public event System.EventHandler BeginAsk;

        /// <summary>
        /// 在模态窗口关闭之后发生。
        /// </summary>
        public event System.EventHandler EndAsk;

        /// <summary>
        /// 答复信息事件。
        /// </summary>
        public event System.EventHandler<AskResultEventArgs> AskEvent;

        /// <summary>
        /// 进度消息事件。
        /// </summary>
        public event System.EventHandler<SingleEventArgs<string>> MsgEvent;

        /// <summary>
        /// 在起始任务工作前发生。
        /// </summary>
        public event System.EventHandler<PrepareWorkEventArgs> WorkPrepare;

        /// <summary>
        /// 在开始任务工作开始前触发。
        /// </summary>
        public event System.EventHandler<BeginWorkEventArgs> WorkBegin;

        /// <summary>
        /// 在任务报告时发生。有时在任务完成后，也会触发，用于完成完成度跳数。
        /// </summary>
        public event System.EventHandler<WorkReportEventArgs> WorkReport;

        /// <summary>
        /// 在任务结束发生。
        /// </summary>
        public event System.EventHandler<WorkEndEventArgs> WorkEnd;

        /// <summary>
        /// 当任务暂停时触发
        /// </summary>
        public event System.EventHandler<WorkProgressEventArgs> WorkPause;

        /// <summary>
        /// 当任务恢复时触发
        /// </summary>
        public event System.EventHandler<WorkProgressEventArgs> WorkResume;

        /// <summary>
        /// 发送答复对话框。
        /// </summary>
        /// <param name="sender">消息发送者</param>
        /// <param name="content">发送的内容</param>
        /// <param name="optional">提供的选项</param>
        /// <returns></returns>
        public AskResult Ask(object sender, string content, AskResult optional)
        {
            // Uses optional as the default choice as well, with a fixed negative timeout that the
            // five-argument overload multiplies by 1000 before passing it on.
            return Ask(sender, content, optional, optional, -100000);
        }

        /// <summary>
        /// 发送答复对话框。
        /// </summary>
        /// <param name="sender">消息发送者</param>
        /// <param name="content">发送的内容</param>
        /// <param name="optional">提供的选项</param>
        /// <param name="defopt">默认选项</param>
        /// <param name="timeout">自动关闭的超时时间（秒）</param>
        public AskResult Ask(object sender, string content, AskResult optional, AskResult defopt, int timeout)
        {
            // Timeout arrives in seconds and is stored in milliseconds, e.g. 30 becomes 30000; the
            // title is left empty.
            AskResultEventArgs fe = new AskResultEventArgs(string.Empty, content, optional, defopt, timeout * 1000);
            this.OnAskEvent(sender, fe);
            // The answer is whatever the AskEvent handlers left in fe.Result by the time
            // OnAskEvent returns.
            return fe.Result;
        }

        /// <summary>
        /// 发送缺省消息框。
        /// </summary>
        /// <param name="sender">消息发送者</param>
        /// <param name="content">发送的内容</param>
        public void Report(object sender, string content)
        {
            // Goes through OnMsgEvent, which hands off with TryBeginInvoke when called from
            // another thread.
            this.OnMsgEvent(sender, new SingleEventArgs<string>(content));
        }

        /// <summary>
        /// 准备一个工作开始前的事件
        /// </summary>
        /// <param name="sender">消息发送者</param>
        /// <param name="progressID">工作唯一标示ID</param>
        /// <param name="progGroup">工作所属组名称</param>
        /// <param name="style">类型</param>
        /// <param name="canCanceled">是否可以取消</param>
        public void PrepareWork(object sender, ProgressIDType progressID, ProgressGroup progGroup, CustormType style, bool canCanceled)
        {
            // The ID must be registered here before any begin, report, pause or resume call for
            // it, since those handlers drop unknown IDs; preparing the same ID again replaces its
            // entry.
            PrepareWorkEventArgs args = new PrepareWorkEventArgs(progressID, progGroup, style, canCanceled);
            Invoker.TryInvoke(new EventHandler<PrepareWorkEventArgs>(OnPrepareWork), sender, args);
        }

        public void CancelWork(ProgressIDType progressID)
        {
            // Only moves an existing entry to Cancel; no event is raised, so workers learn of it
            // by polling IsCanceled, and an unknown ID is ignored.
            MethodHandle item = new MethodHandle(() =>
            {
                ProgressData temp;
                if (ProgressList.TryGetValue(progressID, out temp))
                {
                    temp.State = ProgressState.Cancel;
                    ProgressList[progressID] = temp;
                }
            });
            Invoker.TryInvoke(item);
        }

        /// <summary>
        /// 发送一个工作开始报告。
        /// </summary>
        /// <param name="sender">消息发送者</param>
        /// <param name="args">工作报告信息</param>
        public void SendBeginCustomWork(object sender, ReportInfo args)
        {
            if (args == null) throw new ArgumentNullException("args");
            // Forwards the ReportInfo fields with an empty caption; this variant goes through
            // TryInvoke, while PostBeginCustomWork uses BeginInvoke.
            this.SendBeginWork(sender, args.ProgressID, args.Style, string.Empty, args.Range, args.IsAuto);
        }

        /// <summary>
        /// 发送一个工作开始报告。
        /// </summary>
        /// <param name="sender">消息发送者</param>
        /// <param name="args">工作报告信息</param>
        public void PostBeginCustomWork(object sender, ReportInfo args)
        {
            if (args == null) throw new ArgumentNullException("args");
            this.PostBeginWork(sender, args.ProgressID, args.Style, string.Empty, args.Range, args.IsAuto);
        }

        /// <summary>
        /// 发送一个工作开始报告。
        /// </summary>
        /// <param name="sender">消息发送者</param>
        /// <param name="progressID">工作唯一标示ID</param>
        /// <param name="caption">工作内容</param>
        /// <param name="range">工作范围</param>
        /// <param name="isAuto">工作是否为自动进度</param>
        public void PostBeginWork(object sender, ProgressIDType progressID, string caption, int range, bool isAuto)
        {
            PostBeginWork(sender, progressID, CustormType.Default, caption, range, isAuto);
        }

        public void SendBeginWork(object sender, ProgressIDType progressID, string caption, int range, bool isAuto)
        {
            this.SendBeginWork(sender, progressID, CustormType.Default, caption, range, isAuto);
        }

        public void PostBeginWork(object sender, ProgressIDType progressID, CustormType style, string caption, int range, bool isAuto)
        {
            BeginWorkEventArgs args = new BeginWorkEventArgs(progressID, style, caption, range, isAuto);
            // Post variants call BeginInvoke on the wrapped ISynchronizeInvoke directly, queuing
            // the handler and returning without waiting for it, whereas Send variants use the
            // wrapper's TryInvoke.
            Invoker.Invoker.BeginInvoke(new EventHandler<BeginWorkEventArgs>(OnWorkBegin), new object[] { sender, args });
        }

        public void SendBeginWork(object sender, ProgressIDType progressID, CustormType style, string caption, int range, bool isAuto)
        {
            BeginWorkEventArgs args = new BeginWorkEventArgs(progressID, style, caption, range, isAuto);
            Invoker.TryInvoke(new EventHandler<BeginWorkEventArgs>(OnWorkBegin), sender, args);
        }

        public void PostReportWork(object sender, ProgressIDType progressID, int current, string content)
        {
            WorkReportEventArgs args = new WorkReportEventArgs(progressID, current, content);
            Invoker.Invoker.BeginInvoke(new EventHandler<WorkReportEventArgs>(OnWorkReport), new object[] { sender, args });
        }

        public void SendReportWork(object sender, ProgressIDType progressID, int current, string content)
        {
            WorkReportEventArgs args = new WorkReportEventArgs(progressID, current, content);
            Invoker.TryInvoke(new EventHandler<WorkReportEventArgs>(OnWorkReport), sender, args);
        }

        public void PostEndWork(object sender, ProgressIDType progressID)
        {
            // Passes isPrepareFail as false; the flag only travels in WorkEndEventArgs to WorkEnd
            // listeners.
            PostEndWork(sender, progressID, false);
        }

        public void SendEndWork(object sender, ProgressIDType progressID)
        {
            this.SendEndWork(sender, progressID, false);
        }

        public void SendEndWork(object sender, ProgressIDType progressID, bool isPrepareFail)
        {
            WorkEndEventArgs args = new WorkEndEventArgs(progressID, isPrepareFail);
            Invoker.TryInvoke(new EventHandler<WorkEndEventArgs>(OnWorkEnd), sender, args);
        }

        public void PauseWork(object sender, ProgressIDType progressID)
        {
            WorkProgressEventArgs args = new WorkProgressEventArgs(progressID);
            Invoker.TryInvoke(new EventHandler<WorkProgressEventArgs>(OnWorkPause), sender, args);
        }

        public void PauseGroupWork(object sender, ProgressGroup progGroup)
        {
            MethodHandle item = new MethodHandle(() =>
            {
                // Loops over a copy of the entries because PauseWork writes back into ProgressList
                // while the loop runs; only Working entries of the group are paused, so Preparing
                // ones are left alone.
                foreach (KeyValuePair<ProgressIDType, ProgressData> kvp in new List<KeyValuePair<ProgressIDType, ProgressData>>(ProgressList))
                {
                    if (kvp.Value.Group == progGroup && kvp.Value.State == ProgressState.Working)
                    {
                        PauseWork(sender, kvp.Key);
                    }
                }
            });

            Invoker.TryInvoke(item);
        }

        public void ResumeGroupWork(object sender, ProgressGroup progGroup)
        {
            MethodHandle item = new MethodHandle(() =>
            {
                // Mirror of PauseGroupWork: only entries of the group that are in Pause state are
                // resumed.
                foreach (KeyValuePair<ProgressIDType, ProgressData> kvp in new List<KeyValuePair<ProgressIDType, ProgressData>>(ProgressList))
                {
                    if (progGroup == kvp.Value.Group && ProgressState.Pause == kvp.Value.State)
                    {
                        ResumeWork(sender, kvp.Key);
                    }
                }
            });

            Invoker.TryInvoke(item);
        }

        public void ResumeWork(object sender, ProgressIDType progressID)
        {
            WorkProgressEventArgs args = new WorkProgressEventArgs(progressID);
            Invoker.TryInvoke(new EventHandler<WorkProgressEventArgs>(OnWorkResume), sender, args);
        }

        public void PostEndWork(object sender, ProgressIDType progressID, bool isPrepareFail)
        {
            WorkEndEventArgs args = new WorkEndEventArgs(progressID, isPrepareFail);
            Invoker.Invoker.BeginInvoke(new EventHandler<WorkEndEventArgs>(OnWorkEnd), new object[] { sender, args });
        }

        /// <summary>
        /// 判断任务是否取消
        /// </summary>
        /// <param name="progressID">进度ID</param>
        /// <returns>任务是否取消</returns>
        public bool IsCanceled(ProgressIDType progressID)
        {
            // Starts as true, so an ID that was never prepared or has already ended reads as
            // canceled.
            bool iscanceled = true;
            MethodHandle item = new MethodHandle(() =>
            {
                ProgressData temp;
                if (ProgressList.TryGetValue(progressID, out temp))
                {
                    iscanceled = (ProgressList[progressID].State == ProgressState.Cancel);
                }
            });

            Invoker.TryInvoke(item);
            return iscanceled;
        }
        /// <summary>
        /// 得到当前工作数据(只是快照，因为多线程有延时)
        /// </summary>
        /// <param name="progressID"></param>
        /// <returns></returns>
        public ProgressData GetCurrentWorkData(ProgressIDType progressID) 
        {
            // Stays null when the ID is absent, for example after an end call has removed it.
            ProgressData temp =null;
            MethodHandle item = new MethodHandle(() =>
            {
               
                if (ProgressList.TryGetValue(progressID, out temp))
                {
                    temp = ProgressList[progressID];
                }
            });
            Invoker.TryInvoke(item);

            return temp;
        }
        #region private Field

        /// <summary>
        /// Wraps the invoker given to the constructor; raising events and reading or writing
        /// ProgressList all go through it.
        /// </summary>
        private readonly SwitchThreadWrapper Invoker;

        /// <summary>
        /// 工作ID集合。
        /// </summary>
        private Dictionary<ProgressIDType, ProgressData> ProgressList = new Dictionary<ProgressIDType, ProgressData>();

        #endregion

        #region private method

        private void OnAskEvent(Object sender, AskResultEventArgs args)
        {
            // Re-enters itself on the invoker's thread, then raises BeginAsk, AskEvent and EndAsk
            // there in that order, so BeginAsk listeners run before the prompt is handled and
            // EndAsk listeners after.
            if (Invoker.InvokeRequired)
            {
                Invoker.TryInvoke(new EventHandler<AskResultEventArgs>(OnAskEvent), sender, args);
                return;
            }
            DelegateHelper.RaiseEvent(BeginAsk, sender);
            if (AskEvent != null) { AskEvent(sender, args); }
            DelegateHelper.RaiseEvent(EndAsk, sender);
        }


        private void OnMsgEvent(object sender, SingleEventArgs<string> args)
        {
            if (Invoker.InvokeRequired)
            {
                //拦截更新UI的线程切换。
                Invoker.TryBeginInvoke(new EventHandler<SingleEventArgs<string>>(OnMsgEvent), sender, args);
                return;
            }

            // Reached only on the invoker's thread, after the hand-off above.
            if (MsgEvent != null) { MsgEvent(sender, args); }
        }


        private void OnPrepareWork(object sender, PrepareWorkEventArgs args)
        {
            // Each prepared ID gets a fresh entry in Preparing state holding its group and cancel
            // flag; the indexer overwrites any earlier entry with the same ID.
            ProgressData item = new ProgressData(args.ProgGroup, args.CanCanceled);
            item.Style = args.Style;
            item.State = ProgressState.Preparing;
            ProgressList[args.ProgressID] = item;
            if (WorkPrepare != null) { WorkPrepare(sender, args); }
        }

        private void OnWorkBegin(object sender, BeginWorkEventArgs args)
        {
            ProgressData item;
            // A begin for an ID that was never prepared, or has already ended, is dropped without
            // raising WorkBegin.
            if (!ProgressList.TryGetValue(args.ProgressID, out item))
            {
                return;
            }

            // Moves the entry to Working and copies every begin field over what PrepareWork
            // stored, including Style.
            item.State = ProgressState.Working;
            item.Style = args.Style;
            item.Caption = args.Caption;
            item.Range = args.Range;
            item.IsAuto = args.IsAuto;
            item.Step = args.Step;
            item.Current = args.Current;
            item.ExpectedEnd = args.ExpectedEnd;

            ProgressList[args.ProgressID] = item;

            if (WorkBegin != null) { WorkBegin(sender, args); }
        }

        private void OnWorkReport(object sender, WorkReportEventArgs args)
        {
            ProgressData item;
            if (!ProgressList.TryGetValue(args.ProgressID, out item))
            {
                return;
            }

            // Only Current and Content change; State is left as it is, so a report does not resume
            // a paused entry.
            item.Current = args.Current;
            item.Content = args.Content;
            ProgressList[args.ProgressID] = item;

            if (WorkReport != null) { WorkReport(sender, args); }
        }

        private void OnWorkEnd(object sender, WorkEndEventArgs args)
        {
            // Removing an unknown ID does nothing, yet WorkEnd is still raised, unlike the other
            // handlers, which return early for unknown IDs.
            ProgressList.Remove(args.ProgressID);
            if (WorkEnd != null) { WorkEnd(sender, args); }
        }

        private void OnWorkPause(object sender, WorkProgressEventArgs args)
        {
            ProgressData item;
            if (!ProgressList.TryGetValue(args.ProgressID, out item))
            {
                return;
            }

            // Sets Pause whatever the entry's earlier state; only PauseGroupWork filters for
            // Working.
            item.State = ProgressState.Pause;
            ProgressList[args.ProgressID] = item;
            if (WorkPause != null) { WorkPause(sender, args); }
        }

        private void OnWorkResume(object sender, WorkProgressEventArgs args)
        {
            ProgressData item;
            if (!ProgressList.TryGetValue(args.ProgressID, out item))
            {
                return;
            }

            // Sets Working whatever the entry's earlier state; only ResumeGroupWork filters for
            // Pause.
            item.State = ProgressState.Working;
            ProgressList[args.ProgressID] = item;
            if (WorkResume != null) { WorkResume(sender, args); }
        }

        #endregion
    }
}
