/*
 * Keeps the operate histories recorded during one work day and lets callers add to, copy and query
 * them. The constructor stores a Clone of the work day and a copy of the supplied list, and the
 * WorkDay and Histories getters hand out a Clone and a new list rather than the stored objects.
 * AddOperateHistory accepts a record only if its time falls within the stored work day and it is
 * not already listed, then raises OperateHistoryAdded outside the lock. The query methods pick
 * ModifyInvalidSampleID records, optionally limited to given instruments. A singleton factory
 * checks arguments and builds instances, and a small event-args class carries a prompt.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;


namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 工作日操作历史
    /// </summary>
    internal class WorkDayOperateHistories : IWorkDayOperateHistories
    {
        #region 字段
        /// <summary>
        /// 工作日
        /// </summary>
        private WorkDay workDay;
        /// <summary>
        /// 新的操作历史添加后的事件
        /// </summary>
        private EventHandler<OperateHistoryEventArgs> operateHistoryAdded;
        /// <summary>
        /// 历史记录
        /// </summary>
        private List<IOperateHistory> histories = new List<IOperateHistory>();
        #endregion
        #region 公共方法
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcWorkDay">工作日</param>
        /// <param name="srcHistories">历史记录</param>
        public WorkDayOperateHistories(WorkDay srcWorkDay, IList<IOperateHistory> srcHistories)
        {
            if (null == srcWorkDay)
            {
                throw new ArgumentNullException("srcWorkDay");
            }
            if (null == srcHistories)
            {
                throw new ArgumentNullException("srcHistories");
            }
            // Cloning keeps the stored work day apart from the caller's object, and copying the
            // list means later changes to srcHistories do not reach this instance.
            this.workDay = (WorkDay)srcWorkDay.Clone();
            this.histories = new List<IOperateHistory>(srcHistories);
        }
        #endregion
        #region 事件
        /// <summary>
        /// 新的操作历史记录添加后
        /// </summary>
        public event EventHandler<OperateHistoryEventArgs> OperateHistoryAdded
        {
            // Subscribes without a lock: Delegate.Combine builds a new delegate from the current
            // one, and CompareExchange stores it only if the field still holds that same current
            // delegate. If another add or remove got in first, the returned value differs, becomes
            // the new starting point and the loop retries, so no subscription is lost.
            add
            {
                EventHandler<OperateHistoryEventArgs> targetEvent = this.operateHistoryAdded;
                EventHandler<OperateHistoryEventArgs> comparand;
                do
                {
                    comparand = targetEvent;
                    EventHandler<OperateHistoryEventArgs> value2 = (EventHandler<OperateHistoryEventArgs>)Delegate.Combine(comparand, value);
                    targetEvent = Interlocked.CompareExchange(ref this.operateHistoryAdded, value2, comparand);
                }
                while (targetEvent != comparand);

            }
            // Same retry loop as add, but with Delegate.Remove; removing a handler that was never
            // added leaves the delegate unchanged, and the loop ends after one pass.
            remove
            {
                EventHandler<OperateHistoryEventArgs> targetEvent = this.operateHistoryAdded;
                EventHandler<OperateHistoryEventArgs> comparand;
                do
                {
                    comparand = targetEvent;
                    EventHandler<OperateHistoryEventArgs> value2 = (EventHandler<OperateHistoryEventArgs>)Delegate.Remove(comparand, value);
                    targetEvent = Interlocked.CompareExchange(ref this.operateHistoryAdded, value2, comparand);
                }
                while (targetEvent != comparand);
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// 工作日
        /// </summary>
        public WorkDay WorkDay
        {
            get
            {
                lock (this)
                {
                    // Callers get a Clone of the stored work day, never the field itself.
                    return (WorkDay)this.workDay.Clone();
                }
            }
        }
        /// <summary>
        /// 历史记录
        /// </summary>
        public List<IOperateHistory> Histories
        {
            get
            {
                lock (this)
                {
                    // A new list on each call: adding to it or removing from it leaves the stored
                    // histories as they were, though the entries are the same objects.
                    return new List<IOperateHistory>(this.histories);
                }
            }
        }
        #endregion
        #region 公共方法
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "WorkDayOperateHistories(workDay={0})", this.workDay);
        }
        /// <summary>
        /// 新夹杂一条操作历史
        /// </summary>
        /// <param name="history">夹杂的操作历史</param>
        public bool AddOperateHistory(IOperateHistory history)
        {
            if (null == history)
            {
                throw new ArgumentNullException("history");
            }
            WorkDay current = null;
            bool isAlreadyInHistories = false;
            try
            {
                // Returns false without raising the event when the history's time is not within
                // the stored work day or an equal history is already listed, equality being
                // whatever List.Contains uses for the entries.
                lock (this)
                {
                    current = this.workDay;
                    if (!current.Contains(history.Time))
                    {
                        return false;
                    }
                    isAlreadyInHistories = this.histories.Contains(history);
                    if (isAlreadyInHistories)
                    {
                        return false;
                    }
                    this.histories.Add(history);
                }
                // The event is raised only after the lock is released, so other threads are not
                // blocked on this object while handlers run.
                DelegateHelper.RaiseEvent<OperateHistoryEventArgs>(this.operateHistoryAdded, this, new OperateHistoryEventArgs(history));
                return true;
            }
            finally
            {
                // Logs every exit, including both false returns and exceptions; when the time
                // check rejected the record, isAlreadyInHistories is logged as false because the
                // duplicate test never ran.
                GenericLogger<TraceLogger>.RecordInfo("WorkDayOperateHistories.AddOperateHistory:finished, history is {0}, currentWorkDay is {1}, isAlreadyInHistories is {2}.",
                  history, current, isAlreadyInHistories);
            }
        }
        /// <summary>
        /// 得到已修改无效标本号的历史记录数
        /// </summary>
        /// <param name="instrumentSerialNos">仪器序列号(空表示全部)</param>
        public int GetModifyInvalidSampleIDHistoryCount(IList<string> instrumentSerialNos)
        {
            // A null list is rejected, but an empty one means every instrument. Example: five
            // listed histories, three of type ModifyInvalidSampleID, and an empty list give 3.
            if (null == instrumentSerialNos)
            {
                throw new ArgumentNullException("instrumentSerialNos");
            }
            lock (this)
            {
                return this.histories.Count(h => IsSpecifiedModifySampleIDHistory(h, instrumentSerialNos));
            }
        }
        /// <summary>
        /// 查找已修改无效标本号的历史记录
        /// </summary>
        /// <param name="instrumentSerialNos">仪器序列号的列表(空表示全部)</param>
        public List<IOperateHistory> FindModifyInvalidSampleIDHistories(IList<string> instrumentSerialNos)
        {
            if (null == instrumentSerialNos)
            {
                throw new ArgumentNullException("instrumentSerialNos");
            }
            List<IOperateHistory> foundHistories;
            lock (this)
            {
                // Filtering runs on the stored list under the lock, and the result is a private
                // list, so sorting it afterwards needs no lock.
                foundHistories = this.histories
                    .Where(h => IsSpecifiedModifySampleIDHistory(h, instrumentSerialNos)).ToList();
            }
            // Orders oldest first by Time; List.Sort is not stable, so records with equal times
            // may come back in any order.
            foundHistories.Sort(CompareTime);
            return foundHistories;
        }
        #endregion
        #region 辅助方法
        /// <summary>
        /// 按操作发生时间来比较
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int CompareTime(IOperateHistory x, IOperateHistory y)
        {
            return DateTime.Compare(x.Time, y.Time);
        }
        /// <summary>
        /// 是否指定仪器的修改无效标本号的历史记录
        /// </summary>
        /// <param name="history">历史记录</param>
        /// <param name="instrumentSerialNos">仪器序列号的列表</param>
        private static bool IsSpecifiedModifySampleIDHistory(IOperateHistory history, IList<string> instrumentSerialNos)
        {
            // Type is checked first, so records of other types are dropped before any instrument
            // test; an empty serial list then accepts every ModifyInvalidSampleID record without
            // calling IsFromSpecifiedInstruments.
            if (history.Type != OperateHistoryType.ModifyInvalidSampleID)
            {
                return false;
            }
            if (instrumentSerialNos.Count <= 0)
            {
                return true;
            }

            return history.IsFromSpecifiedInstruments(instrumentSerialNos);
        }
        #endregion
    }
    /// <summary>
    /// Singleton built by the static initializer; Create checks both arguments itself before the
    /// constructor checks them again.
    /// </summary>
    public class WorkDayOperateHistoriesFactory : IWorkDayOperateHistoriesFactory
    {
        #region 常量与字段
        /// <summary>
        /// 单件模式对象的私有静态内部备份
        /// </summary>
        private static WorkDayOperateHistoriesFactory instance = new WorkDayOperateHistoriesFactory();
        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        private WorkDayOperateHistoriesFactory()
        { }
        #endregion
        #region 属性
        /// <summary>
        ///  单件模式对象的静态只读属性
        /// </summary>
        public static IWorkDayOperateHistoriesFactory Instance
        {
            get { return instance; }
        }
        #endregion
        #region 公共方法
        public IWorkDayOperateHistories Create(WorkDay workDay, IList<IOperateHistory> histories)
        {
            if (null == workDay)
            {
                throw new ArgumentNullException("workDay");
            }
            if (null == histories)
            {
                throw new ArgumentNullException("histories");
            }
            return new WorkDayOperateHistories(workDay, histories);
        }
        #endregion
    }
    /// <summary>
    /// 提示事件参数
    /// </summary>
    public class WorkingPromptEventArgs : EventArgs
    {
        /// <summary>
        /// 值
        /// </summary>
        private IPrompt prompt;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcPrompt">历史</param>
        internal WorkingPromptEventArgs(IPrompt srcPrompt)
        {
            // Wraps one prompt for event handlers; the internal constructor rejects null, so
            // Prompt is never null once an instance exists.
            if (null == srcPrompt)
            {
                throw new ArgumentNullException("srcPrompt");
            }
            this.prompt = srcPrompt;
        }
        public IPrompt Prompt
        {
            get
            {
                return this.prompt;
            }
        }
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "WorkingPromptEventArgs(prompt={0})", this.prompt);
        }
    }
}
