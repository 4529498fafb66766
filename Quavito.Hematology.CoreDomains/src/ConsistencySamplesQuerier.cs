/*
 * Keeps an in-memory cache of one working day's consistency samples and the full list of
 * consistency groups, and answers lookups from that cache before falling back to the sample and
 * group repositories. Repository events, the scheduled refresh task and Refresh all feed the
 * cache: samples are cleared and reloaded for one day, and any group change reloads the whole
 * group list. The master instance gets its repositories from Initialize, while archive instances
 * are created per location with only repositories attached. The static second half turns stored
 * samples, tests and group limits into DTOs and filtered models, computing target or mean
 * deviations and high/low alarms. Shared state is guarded by lock(this), and repository calls run
 * outside the lock on reference snapshots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.DataBaseService;
using System.Data;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// There is one instance per repository pair: MasterInstance for the live repositories, and
    /// others built through GetQuerierInstance for archive locations. Every member locks on the
    /// instance itself, so outside code that locks the same object will contend with it.
    /// </summary>
    public class ConsistencySamplesQuerier : IConsistencySamplesQuerier
    {
        #region 数据

        /// <summary>
        /// 质控样本缓存队列
        /// </summary>
        private List<IConsistencySample> consistencySamples = new List<IConsistencySample>();
        /// <summary>
        /// Both accessors copy the list under the lock. Callers never hold the live cache, and a
        /// list assigned here can be changed by its owner afterwards without touching the cache.
        /// </summary>
        internal List<IConsistencySample> ConsistencySamples
        {
            get
            {
                lock (this)
                {
                    return new List<IConsistencySample>(consistencySamples);
                }               
            }
            set
            {
                lock (this)
                {
                    consistencySamples = new List<IConsistencySample>(value);
                }           
            }
        }

        /// <summary>
        /// 质控组缓存队列
        /// </summary>
        private List<IConsistencyGroup> consistencyGroups = new List<IConsistencyGroup>();
        /// <summary>
        /// Follows the same copy-in, copy-out rule as ConsistencySamples. RefreshGroups does not
        /// use this setter; it assigns the field directly with the list it built.
        /// </summary>
        internal List<IConsistencyGroup> ConsitencyGroups
        {
            get
            {
                lock (this)
                {
                    return new List<IConsistencyGroup>(consistencyGroups);
                }    
            }
            set
            {
                lock (this)
                {
                    consistencyGroups = new List<IConsistencyGroup>(value);
                }

            }
        }

        /// <summary>
        /// 上次操作当前日期
        /// </summary>
        private DateTime currentDate = DateTimeHelper.Today; 

        /// <summary>
        /// Handle of the scheduled refresh registered by AddRefreshSampleSchedulingTask. It is null
        /// when none is registered, and it is cleared before cancellation so that removal happens
        /// once per task.
        /// </summary>
        private SchedulingTask refreshSampleTask;
        
        #endregion

        /// <summary>
        /// Repository references are replaced only under lock(this). Methods copy them to locals
        /// inside the lock and call the repository outside it, so a slow database query does not
        /// block cache lookups.
        /// </summary>
        private IConsistencyGroupRepository groupRepository;
        private IConsistencySampleRepository sampleRepository;

        /// <summary>
        /// Used only for masterInstance; its repositories stay null until Initialize assigns them.
        /// </summary>
        private ConsistencySamplesQuerier()
        {
        }

        /// <summary>
        /// Used by GetArchiveQuerier to bind an instance to one archive's repositories. Such an
        /// instance is not passed through Initialize on creation, so at that point it has no
        /// repository event handlers and no refresh task.
        /// </summary>
        private ConsistencySamplesQuerier(IConsistencyGroupRepository groupRepository,
            IConsistencySampleRepository sampleRepository)
        {
            this.groupRepository = groupRepository;
            this.sampleRepository = sampleRepository;
        }

        public event EventHandler<ConsistencySamplesQuerierModifiedEventArgs> SampleAdded;

        public event EventHandler<ConsistencySamplesQuerierModifiedEventArgs> SampleUpdated;

        public event EventHandler<ConsistencySamplesQuerierModifiedEventArgs> SampleRemoved;

        #region 对外接口

        /// <summary>
        /// Created at type initialization with no repositories; it becomes usable only after
        /// Initialize.
        /// </summary>
        static ConsistencySamplesQuerier masterInstance = new ConsistencySamplesQuerier();
        public static IConsistencySamplesQuerier MasterInstance
        {
            get { return masterInstance; }
        }

        /// <summary>
        /// Returns the reference read under the lock. After Uninitialize it is null.
        /// </summary>
        public IConsistencySampleRepository SampleRepository
        {
            get 
            {
                lock (this)
                {
                    return sampleRepository;
                }            
            }
        }

        /// <summary>
        /// Unlike SampleRepository, this keeps its value after Uninitialize, which clears only the
        /// sample repository.
        /// </summary>
        public IConsistencyGroupRepository GroupRepository
        {
            get
            { 
                lock (this)
                {
                    return groupRepository;
                }                
            }
        }

        /// <summary>
        /// 获取指定的质控查询对象
        /// </summary>
        /// <param name="loaction"></param>
        /// <returns></returns>
        public static IConsistencySamplesQuerier GetQuerierInstance(ConsistencyGroupLoaction loaction)
        {
            // The Empty location and any master location both resolve to the same master instance.
            // QueryAllGroupLoaction returns Empty when no groups exist, so that result also maps
            // here.
            if(ConsistencyGroupLoaction.Empty == loaction)
            {
                return masterInstance;
            }
            if (loaction.IsMasterLoaction)
            {
                return masterInstance;
            }

            // Other locations go to the static archiveQuerieres cache, keyed by the location.
            // GetArchiveQuerier is handed over as the factory for any location the cache has to
            // build.
            return (IConsistencySamplesQuerier)archiveQuerieres.GetObject(loaction, GetArchiveQuerier);
        }    

        #region 缓存操作

        /// <summary>
        /// 刷新质控样本和质控组
        /// </summary>
        /// <param name="newDate">新日期</param>
        public void Refresh(DateTime newDate)
        {

            try
            {
                lock (this)
                {
                    // currentDate is set before the background load starts. FillSamples compares
                    // its date with currentDate, so it accepts this load and drops any older one
                    // still running. For example, Refresh(day D) followed by Refresh(day D+1)
                    // before the first load ends makes the day-D load discard its samples.
                    currentDate = newDate;
                    consistencySamples.Clear();
                    Action<DateTime> action = FillingConsitentInfo;
                    // BeginInvoke runs FillingConsitentInfo on a thread-pool thread and returns at
                    // once, so Refresh ends with an empty sample cache and the old group list.
                    // Exceptions thrown by that background load do not reach the catch block
                    // below, because no EndInvoke call collects them.
                    action.BeginInvoke(newDate, null, null);
                }
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                // Only critical exceptions are rethrown. Any other exception is logged and Refresh
                // returns normally.
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencySampleQuerier.Refresh:finished, newDate is {0}, consistencySamples is {1}",
                    newDate, consistencySamples);
            }

        }

        /// <summary>
        /// 通知有新的质控样本加入
        /// </summary>
        /// <param name="sample"></param>
        public bool NotifyConsistencySampleAdded(IConsistencySample sample)
        {
            if(sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            SampleInfo si = null;
            bool isInUse = false;
            // currentDate is read once, before locking. The creation-time test below uses this
            // copy, so a refresh that changes the day in between does not change the decision.
            DateTime currentTime = currentDate;
            try
            {
                si = sample.SampleInfo;
                lock (this)
                {
                    // Only samples created at or after the cached day count. When currentDate is
                    // midnight of day D, a sample created at 09:00 on D passes, while one from D-1
                    // returns false and is not cached.
                    isInUse = si.CreateTime >= currentTime;
                    if (false == isInUse)
                    {
                        return false;
                    }

                    // Identity is SampleIdentifier. A second add of the same sample, even as a
                    // changed object, returns false and leaves the first copy in place; the update
                    // path replaces it.
                    if (consistencySamples.Exists(s => s.SampleIdentifier == sample.SampleIdentifier))  //重复添加
                    {
                        return false;
                    }
                    consistencySamples.Add(sample);
                    return true;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencySampleQuerier.NotifyConsistencySampleAdded:finished, sample is {0}, si is {1}, currentTime is {2}, isInUse is {3}",
                    sample, si, currentTime, isInUse);
            }
        }

        /// <summary>
        /// 通知有新的质控样本修改
        /// </summary>
        /// <param name="sample"></param>
        public bool NotifyConsistencySampleUpdated(IConsistencySample sample)
        {
            if(sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            SampleInfo si = null;
            DateTime currentTime = currentDate;
            bool isInUse = false;
            int removeOldRes = 0;
            try
            {
                si = sample.SampleInfo;
                lock (this)
                {
                    // Applies the same day rule as NotifyConsistencySampleAdded; an older sample
                    // is neither updated nor added.
                    isInUse = si.CreateTime >= currentTime;
                    if (false == isInUse)
                    {
                        return false;
                    }

                    // Works as an upsert. Every cached entry with the same SampleIdentifier is
                    // removed and the new object is appended, so a sample not yet cached is added
                    // and the call returns true. removeOldRes only feeds the trace log.
                    removeOldRes = consistencySamples.RemoveAll(s => s.SampleIdentifier == sample.SampleIdentifier);
                    consistencySamples.Add(sample);
                }
                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencySampleQuerier.NotifyConsistencySampleUpdated:finished, sample is {0}, si is {1}, currentTime is {2}, isInUse is {3}, removeOldRes is {4}",
                     sample, si, currentTime, isInUse, removeOldRes);
            }
        }

        /// <summary>
        /// 通知有新的质控样本删除
        /// </summary>
        /// <param name="sample"></param>
        public bool NotifyConsistencySampleRemoved(IConsistencySample sample)
        {
            if(sample ==  null)
            {
                throw new ArgumentNullException("sample");
            }

            int removeRes = 0;
            try
            {
                lock (this)
                {
                    // There is no creation-time check here. Any cached entry with the identifier
                    // is dropped, and the result is true only when at least one entry was removed.
                    removeRes = consistencySamples.RemoveAll(s => s.SampleIdentifier == sample.SampleIdentifier);
                }
                return removeRes > 0;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencySampleQuerier.NotifyConsistencySampleRemoved:finished, sample is {0}, removeRes is {1}",
                     sample, removeRes);
            }
        }

        /// <summary>
        /// 质控组配置信息变更更新
        /// </summary>
        public bool NotifyConsistencyGroupChanged()
        {
            // Any group change reloads the full group list from the repository instead of patching
            // one entry.
            return RefreshGroups();
        }

        /// <summary>
        /// 根据样本架位信息查询质控样本
        /// </summary>
        /// <param name="tubePosition">样本架位信息</param>
        /// <returns></returns>
        public IConsistencySample FindConsistencySampleByPosition(TubePosition tubePosition)
        {
            if (null == tubePosition)
            {
                return null;
            }

            lock (this)
            {
                // Searches only the cache, never the repository. A sample matches when any of its
                // tests has analysis info whose TubePosition compares equal with ==, and the first
                // such sample in cache order wins.
                return consistencySamples == null ? null :
                    consistencySamples.FirstOrDefault(s => s.Tests.Exists(t => t.AnalyseInfo != null && t.AnalyseInfo.TubePosition== tubePosition));
            }
        }

        /// <summary>
        /// 查询指定样本编号的质控样本
        /// </summary>
        /// <param name="sampleId">样本编号</param>
        /// <param name="tubePosition">样本架位</param>
        /// <returns></returns>
        public IConsistencySample FindConsistencySample(string sampleId, TubePosition tubePosition, DateTime? createTime)
        {
            if (string.IsNullOrEmpty(sampleId))
            {
                return null;
            }

            DateTime today = DateTimeHelper.Now.Date;
            // A missing creation time, or one before today, returns null at once, so only samples
            // from today onwards are looked up.
            if ((false == createTime.HasValue) || (createTime.Value < today))
            {
                return null;
            }
            
            IConsistencySample matchRes = null;
            IConsistencySampleRepository reps = null;

            lock (this)
            {
                reps = sampleRepository;
            }

            // The cache is searched first, by SampleID and by the creation day of createTime.
            matchRes = matchSample(sampleId, tubePosition, createTime.Value.Date);
            if ((null == matchRes) && (null != reps))
            {
                // The repository fallback always spans today, from midnight to the next midnight,
                // whatever createTime's day is. For example, a createTime of tomorrow that misses
                // the cache is still queried over today's range.
                DateTime startTime = today;
                DateTime endTime = startTime.AddDays(1);
                // A sample found in the repository is also put into the cache when its creation
                // day equals the cached day, so a repeated lookup is answered by matchSample.
                matchRes = QueryConsistencySample(reps, startTime, endTime, sampleId, tubePosition);
            }
            return matchRes;
        }

        /// <summary>
        /// 获取质控组列表
        /// </summary>
        /// <returns></returns>
        public List<IConsistencyGroup> GetConsistencyGroups()
        {
            IConsistencyGroupRepository crepository = null;
            lock (this)
            {
                crepository = groupRepository;
            }
            try
            {
                // QueryAll returns a container whose QueryIndex lists the group ids, and each id
                // is then loaded one by one. A null container gives an empty list.
                ARContainer<IConsistencyGroup> containter = crepository.QueryAll();
                List<string> groupIds = containter == null ? new List<string>() : containter.QueryIndex;
                return groupIds.Select(g => groupRepository.Query(g)).ToList();
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                // A non-critical failure is logged and turned into an empty list. Callers such as
                // RefreshGroups and FindConsistencyGroup therefore cannot tell a failed query from
                // a store with no groups.
                return new List<IConsistencyGroup>();
            }
        }

        /// <summary>
        /// 查询指定条件下的质控组
        /// </summary>
        /// <param name="sampleId">所属样本编号</param>
        /// <param name="tubePosition">所属样本的架位</param>
        /// <returns></returns>
        public IConsistencyGroup FindConsistencyGroup(string sampleId, TubePosition tubePosition)
        {
            if (string.IsNullOrEmpty(sampleId))
            {
                return null;
            }

            IConsistencyGroup findRes = null;
            lock (this)
            {
                if (consistencyGroups == null)
                {
                    return null;
                }

                //按排架的质控组查找匹配
                if ((null != tubePosition) && (tubePosition.RackID.HasValue))
                {
                    // A rack match takes priority: a group whose GroupRackOrders include the
                    // tube's rack number wins over any group that lists the sample ID.
                    findRes = consistencyGroups.FirstOrDefault(g => g.GroupRackOrders.Exists(r => r.RackNo == tubePosition.RackID.Value));
                }
                
                //按样本的质控组查找匹配
                if (null == findRes)
                {
                    findRes = consistencyGroups.FirstOrDefault(g => g.GroupSampleInfos.Exists(s => s.SampleID == sampleId));
                }
                else
                {
                    // Only a rack match in the cache returns here. A sample-ID match, or no match
                    // at all, falls through to the repository pass below.
                    return findRes;
                }
            }

            //存在则按排架的方式匹配质控组
            List<IConsistencyGroup> groups = GetConsistencyGroups();
            // rep starts as the cached sample-ID match. With a rack number, rep is replaced by the
            // fresh rack lookup, and if that is null, by the fresh sample-ID lookup. Without a
            // rack number, a non-null cached sample-ID match is returned as is; only when it is
            // null is the fresh list searched by sample ID.
            IConsistencyGroup rep = findRes;

            // The list loaded from the repository serves only this lookup; the consistencyGroups
            // cache is not updated with it.
            if (tubePosition != null)
            {
                if (tubePosition.RackID.HasValue)
                {
                    rep = groups.FirstOrDefault(g => g.GroupRackOrders.Exists(r => r.RackNo == tubePosition.RackID.Value));
                }
            }

            if (null == rep)
            {
                rep = groups.FirstOrDefault(g => g.GroupSampleInfos.Exists(s => s.SampleID == sampleId));
            } 

            return rep;
        }

        #endregion

        #endregion
        #region private function

        /// <summary>
        /// 添加自动刷新质控样本的调度任务
        /// </summary>
        private void AddRefreshSampleSchedulingTask()
        {
            // Removing any existing task first keeps at most one refresh task registered, so
            // calling Initialize again does not stack callbacks.
            RemoveRefreshSampleSchedulingTask();
            TimeSpan interval = new TimeSpan(0, 0, 0);
            // The task named RefreshConsistencyInfo invokes OnRefreshSamples with the zero
            // interval given here; when it fires is up to TaskScheduler.
            refreshSampleTask = TaskScheduler.Instance.AddTask("RefreshConsistencyInfo", null, OnRefreshSamples, interval);
        }

        /// <summary>
        /// 移除自动刷新质控样本的调度任务
        /// </summary>
        private void RemoveRefreshSampleSchedulingTask()
        {
            // The field is cleared before the task is cancelled, so a repeated call finds null and
            // does nothing.
            SchedulingTask refreshSample = refreshSampleTask;
            refreshSampleTask = null;
            if (null != refreshSample)
            {
                refreshSample.CancelAndWaitExit();
                TaskScheduler.Instance.RemoveTask(refreshSample);
            }
        }

        /// <summary>
        /// 刷新调度任务触发回调
        /// </summary>
        /// <param name="task"></param>
        private void OnRefreshSamples(SchedulingTask task)
        {
            DateTime today = DateTimeHelper.Today;

            lock (this)
            {
                // Resets the cached day to DateTimeHelper.Today and empties the cache, then
                // reloads that day's samples outside the lock. Unlike Refresh, it runs the load on
                // the calling thread and does not reload groups.
                currentDate = today;
                consistencySamples.Clear();
            }

            // FillingSamples receives the same value that was stored in currentDate, so
            // FillSamples accepts the load unless another refresh changes the day first.
            FillingSamples(today);            
        }

        /// <summary>
        /// 质控查询对象初始化
        /// </summary>
        /// <param name="date">起始日期</param>
        private void FillingConsitentInfo(DateTime date)
        {
            // Samples are loaded before groups. FillingSamples lets exceptions through, so a
            // failed sample load stops RefreshGroups from running.
            FillingSamples(date);
            RefreshGroups();
        }

        /// <summary>
        /// 刷新质控配置
        /// </summary>
        /// <returns></returns>
        private bool RefreshGroups()
        {
            List<IConsistencyGroup> newGroups = null;
            try
            {
                // The list is built outside the lock and swapped in whole, so readers see either
                // the old list or the new one, never a half-filled one.
                newGroups = GetConsistencyGroups();
                lock (this)
                {
                    consistencyGroups = newGroups;
                }
                // Returns true whenever no exception escapes. Because GetConsistencyGroups turns
                // non-critical failures into an empty list, such a failure still replaces the
                // cache with an empty list and returns true.
                return true;
            }
            finally
            {                
                GenericLogger<TraceLogger>.RecordInfo("ConsistencySampleQuerier.NotifyConsistencyGroupChanged:finished, newGroups is {0}",
                    newGroups);
            }
        }

        /// <summary>
        /// 从数据库中加载质控样本
        /// </summary>
        /// <param name="date">起始日期</param>
        private void FillingSamples(DateTime date)
        {
            List<string> queryRes = null;
            ARContainer<IConsistencySample> container = null;
            IConsistencySampleRepository reps = null;
            // Loads the half-open range from midnight of date to the next midnight. For example, a
            // date of day D at 14:30 queries from D 00:00 to D+1 00:00.
            DateTime dateOnly = date.Date;
            DateTime nextDate = dateOnly.AddDays(1);
            List<IConsistencySample> loadedSamples;
            IConsistencySample loadedSampe;

            try
            {
                lock (this)
                {
                    reps = sampleRepository;
                }

                // Query(start, end) returns ids through QueryIndex, and each id is then loaded on
                // its own. Ids whose load returns null are dropped.
                container = reps.Query(dateOnly, nextDate);
                queryRes = container == null ? new List<string>() : container.QueryIndex;
                loadedSamples = new List<IConsistencySample>();

                foreach (string id in queryRes)
                { 
                    loadedSampe = reps.Query(id);
                    if(null != loadedSampe)
                    {
                        loadedSamples.Add(loadedSampe);
                    }
                }
                // The original date, not dateOnly, goes to FillSamples, because it is compared
                // with currentDate, which was set from that same value.
                FillSamples(date, loadedSamples);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencySampleQuerier.FillingSamples:finished, date is {0}, queryRes is {1}, consistencySamples is {2} ",
                    date, container, consistencySamples);
            }
        }

        private void FillSamples(DateTime date, List<IConsistencySample> queryRes)
        {
            // An empty load leaves the cache untouched and skips the stale-date check.
            if ((null == queryRes) || (queryRes.Count <= 0))
            {
                return;
            }

            lock (this)
            {
                // A mismatch means a later Refresh or scheduled refresh moved currentDate while
                // this load was running. Its samples belong to the old day and are discarded.
                if (date != currentDate)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ConsistencySampleQuerier.FillSamples:Unexpected, date is {0}, currentDate is {1}",
                                date, currentDate);
                    return;
                }
                // Union keeps the samples already cached, such as ones added by repository events
                // during the load. It removes duplicates by the samples' default equality, not by
                // SampleIdentifier.
                consistencySamples = consistencySamples.Union(queryRes).ToList();
            }
        }

        private IConsistencySample matchSample(string sampleId, TubePosition tubePosition, DateTime date)
        {
            if (string.IsNullOrEmpty(sampleId))
            {
                return null;
            }

            lock (this)
            {
                if (consistencySamples == null)
                {
                    return null;
                }
                // Matches on SampleID and calendar day only; when several cached samples share
                // both, the first in list order wins.
                return consistencySamples.FirstOrDefault(s => s.SampleID == sampleId && s.CreateTime.Date == date);
            }
        }

        private IConsistencySample QueryConsistencySample(IConsistencySampleRepository reps, DateTime startTime,
            DateTime endTime, string sampleId, TubePosition tubePosition)
        {
            if(string.IsNullOrEmpty(sampleId) || (null == reps))
            {
                return null;
            }

            // The repository does the filtering on time range, sample ID and tube position.
            IConsistencySample sample = reps.Query(startTime, endTime, sampleId, tubePosition);
            if (null != sample)
            {
                 lock (this)
                 {
                     // A sample from another day is returned to the caller but not cached.
                     if (currentDate.Date == sample.CreateTime.Date)
                     {
                         consistencySamples.Add(sample);
                     }
                 }
            }
            return sample;
        }

        /// <summary>
        /// 注册仓库的样本与质控组变更事件
        /// </summary>
        /// <param name="reps">质控样本库</param>
        /// <param name="groupReps">质控组库</param>
        private void RegisterRepositoryEvents(IConsistencySampleRepository reps, IConsistencyGroupRepository groupReps)
        {
            // Unsubscribing first means that repeated registration with the same repositories
            // leaves one handler of each kind, because -= removes one subscription and += adds
            // one.
            UnregisterRepositoryEvents(reps, groupReps);
            bool registerRes = false;
            try
            {
                // If either repository is null, nothing is registered and the failure is traced.
                // The trace is written only on failure.
                if ((null == reps) || (null == groupReps))
                {
                    return;
                }

                // Sample events map one to one onto the Notify methods, while all three group
                // events lead to a full group reload.
                reps.SampleAdded += OnRepositorySampleAdded;
                reps.SampleUpdated += OnRepositorySampleUpdated;
                reps.SampleDeleted += OnRepositorySampleDeleted;
                groupReps.GroupAdded += OnRepositoryGroupAdded;
                groupReps.GroupDeleted += OnRepositoryGroupDeleted;
                groupReps.GroupUpdated += OnRepositoryGroupUpdated;
                registerRes = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!registerRes, "WorkDaySamplesQuerier.RegisterRepositoryEvents:fail, reps is {0}, groupReps is {1}.",
                    reps, groupReps);
            }
        }

        /// <summary>
        /// 注销仓库的样本与质控组变更事件
        /// </summary>
        /// <param name="reps">质控样本库</param>
        /// <param name="groupReps">质控组库</param>
        private void UnregisterRepositoryEvents(IConsistencySampleRepository reps, IConsistencyGroupRepository groupReps)
        {
            bool unregisterRes = false;
            try
            {
                // Null repositories make this a no-op, which is traced as a failure.
                if ((null == reps) || (null == groupReps))
                {
                    return;
                }

                reps.SampleAdded -= OnRepositorySampleAdded;
                reps.SampleUpdated -= OnRepositorySampleUpdated;
                reps.SampleDeleted -= OnRepositorySampleDeleted;
                groupReps.GroupAdded -= OnRepositoryGroupAdded;
                groupReps.GroupDeleted -= OnRepositoryGroupDeleted;
                groupReps.GroupUpdated -= OnRepositoryGroupUpdated;
                unregisterRes = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!unregisterRes, "WorkDaySamplesQuerier.UnregisterRepositoryEvents:fail, reps is {0}, groupReps is {1}.",
                    reps, groupReps);
            }
        }

        private void OnRepositorySampleAdded(object sender, ConsistencySampleEventArgs e)
        {
            // The Notify result is ignored. A null e.Sample makes the Notify method throw
            // ArgumentNullException into the code that raised the repository event.
            NotifyConsistencySampleAdded(e.Sample);
        }

        private void OnRepositorySampleUpdated(object sender, ConsistencySampleEventArgs e)
        {
            NotifyConsistencySampleUpdated(e.Sample);
        }

        private void OnRepositorySampleDeleted(object sender, ConsistencySampleEventArgs e)
        {
            NotifyConsistencySampleRemoved(e.Sample);
        }

        private void OnRepositoryGroupAdded(object sender, ConsistencyGroupEventArgs e)
        {
            // Which group changed is not used; the whole list is reloaded.
            NotifyConsistencyGroupChanged();
        }

        private void OnRepositoryGroupUpdated(object sender, ConsistencyGroupEventArgs e)
        {
            NotifyConsistencyGroupChanged();
        }

        private void OnRepositoryGroupDeleted(object sender, ConsistencyGroupEventArgs e)
        {
            NotifyConsistencyGroupChanged();
        }
        #endregion


        #region 仓库数据库封装接口
        /// <summary>
        /// 初始化质控样本查询器
        /// </summary>
        /// <param name="masterGroupRepository">主仓库的质控组库</param>
        /// <param name="masterSampleRepository">主仓库的质控批次样本库</param>
        /// <param name="srcArchiver">质控归档库</param>
        /// <returns>true:初始化成功 false:初始化失败</returns>
        public bool Initialize(IConsistencyGroupRepository masterGroupRepository, IConsistencySampleRepository masterSampleRepository, IConsistencyRepositoryArchiver srcArchiver)
        {
            // Every argument is required, and a null one throws before any state changes.
            if (masterGroupRepository == null)
            {
                throw new ArgumentNullException("masterGroupRepository");
            }
            if(masterSampleRepository == null)
            {
                throw new ArgumentNullException("masterSampleRepository");
            }

            if (null == srcArchiver)
            {
                throw new ArgumentNullException("archiver");
            }

            lock (this)
            {
                // Existing repositories are kept. A second Initialize with different repositories
                // only writes a log entry, and the new ones are not stored.
                if (groupRepository == null)
                {
                    groupRepository = masterGroupRepository;
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("ConsistencySampleQuerier.Initialize: groupRepository is not null.");
                }

                if (sampleRepository == null)
                {
                    sampleRepository = masterSampleRepository;
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("ConsistencySampleQuerier.Initialize: sampleRepository is not null.");
                }

                // archiver is static and shared by every instance, so this also sets the archive
                // source that GetArchiveQuerier uses for all archive locations.
                if (archiver == null)
                {
                    archiver = srcArchiver;
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("ConsistencySampleQuerier.Initialize: archiver is not null.");
                }

                // Events are registered on the repositories actually held, which may be earlier
                // ones rather than the arguments.
                RegisterRepositoryEvents(sampleRepository, groupRepository);
            }
            // The refresh task is added outside the lock, and every path that does not throw
            // returns true.
            AddRefreshSampleSchedulingTask();
            return true;
        }

        /// <summary>
        /// 销毁质控样本查询器
        /// </summary>
        public void Uninitialize()
        {
            try
            {
                // The scheduled refresh is stopped before the repository events are removed.
                RemoveRefreshSampleSchedulingTask();
                lock (this)
                {
                    UnregisterRepositoryEvents(sampleRepository, groupRepository);
                    // Only sampleRepository is cleared; groupRepository, archiver and both caches
                    // keep their values. A later Initialize fills sampleRepository again because
                    // it is null.
                    sampleRepository = null;
                }
            }
            finally
            {
                 GenericLogger<TraceLogger>.RecordInfo("ConsistencySamplesQuerier.Uninitialize: finished!");
            }
        }

        /// <summary>
        /// 根据指定的条件查询质控组关联的所有质控样本
        /// </summary>
        /// <param name="condition">查询指定质控数据的条件</param>
        /// <returns>符合条件的质控样本</returns>
        public List<ConsistencySampleModel> FillConsitencySampleModels(ConsistencyFilterCondition condition,
            Dictionary<string, string> curUints)
        {
            // A missing group, unknown units, a group without an identifier or a failed summary
            // query each yield an empty list. Only a null condition throws.
            if(null == condition)
            {
                throw new ArgumentNullException("condition");
            }
            //如果选择“所有”质控组
            if(null == condition.GroupInfo)
            {
                return new List<ConsistencySampleModel>();
            }

            if(null == curUints)
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencySamplesQuerier.FillConsitencySampleModels: failed, curUints is null.");
                return new List<ConsistencySampleModel>();
            }

            ConsistencyGroupLoaction loc = condition.GroupInfo.GroupLocation;
            if((null == loc) || string.IsNullOrEmpty(loc.GroupIdentify))
            {
                return new List<ConsistencySampleModel>();
            }

            string connectionStr = string.Empty;
            IConsistencyGroupRepository reps = null;
            lock (this)
            {
                reps = groupRepository;
                // The connection string comes from casting sampleRepository to IQuerableData, and
                // the SQL in QuerySampleSummaries runs directly against that database.
                connectionStr = ((IQuerableData)sampleRepository).ConnectString;
            }

            IConsistencyGroup group = reps.Query(loc.GroupIdentify);
            if(null == group)
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencySamplesQuerier.FillConsitencySampleModels: failed, group is null.");
                return new List<ConsistencySampleModel>();
            }

            // Both dates are cut to midnight before GetGroupRelatedSamples; how the end day is
            // bounded is up to that method.
            DateTime startTime = condition.StartDate.Date;
            DateTime endTime = condition.EndDate.Date;
            List<ConsistencyGroupRelatedSample> relatedSamples = group.GetGroupRelatedSamples(startTime, endTime);

            //如果未选择质控限制条件, 只是根据质控组信息过滤出关联的质控样本
            if (string.IsNullOrEmpty(condition.FilterParam) || (!condition.ParamDowmLimit.HasValue && !condition.ParamUpLimit.HasValue))
            {
                // Without a filter parameter or any limit, every related sample is returned,
                // grouped by instrument, with no database query.
                return FilterConsitencySampleModel(relatedSamples);
            }

            /*query results consitency sample summary*/
            List<string> sampleIds = relatedSamples.Select(p => p.SampleIdentifier).ToList();
            // Fetches sample, test, instrument, unit and result columns for each test of the
            // related samples that carries the filter parameter.
            DataTable summaryData = QuerySampleSummaries(connectionStr, sampleIds, condition.FilterParam);
            if (null == summaryData)
            {
                return new List<ConsistencySampleModel>();
            }

            TargetValueType type = condition.GroupInfo.TargetType;
            // In target mode, the target instrument is the first IvdInfos entry marked
            // IsTargetIvd. In mean mode no instrument is picked and targetIvd stays empty.
            ConsistencyGroupInstrumentInfo ivd = type == TargetValueType.IvdsMeanValue ? null : condition.GroupInfo.IvdInfos.FirstOrDefault(p => p.IsTargetIvd);
            string targetIvd = type == TargetValueType.IvdsMeanValue ? string.Empty : ivd.SerialNo;
            List<string> instruments = condition.GroupInfo.IvdInfos.Select(p => p.SerialNo).ToList();
            string paramName = condition.FilterParam;
            if(false == curUints.ContainsKey(paramName))
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencySamplesQuerier.FillConsitencySampleModels: failed, not exists param Unit, param is {0}.",paramName);
                return new List<ConsistencySampleModel>();
            }
            string curUnit = curUints[paramName];
            double? down = condition.ParamDowmLimit;
            double? up = condition.ParamUpLimit;
            // Limits entered in another unit are converted to the project's current unit. A limit
            // that cannot be converted becomes -1, which IsMatchDownAnUpLimit treats as no bound.
            if(condition.ParamUnit != curUnit)
            {
                down = ConvertParamResult(paramName, down, condition.ParamUnit, curUnit);
                up = ConvertParamResult(paramName, up, condition.ParamUnit, curUnit);
            }

            // Only selected, analysed tests count toward the filter; other rows still appear in
            // the returned models through UpdateSampleModels.
            Dictionary<string, List<string>> sampleCurTests = GetCurrentTests(relatedSamples);
            if (type == TargetValueType.IvdsMeanValue)
            {
                // Mean mode averages the sample's current tests across instruments, while target
                // mode checks only the target instrument's current test.
                return FilterSampleModelViaMean(summaryData, paramName, curUnit, down, up, sampleCurTests);
            }
            return FilterSampleModelViaTargetIVD(summaryData, paramName, curUnit, down, up, targetIvd, sampleCurTests);
        }

        /// <summary>
        /// 根据样本测试ID查询所有测试信息
        /// </summary>
        /// <param name="loaction">所属质控组的数据库路径</param>
        /// <param name="ids">测试ID</param>
        /// <returns>测试ID关联的所有测试信息</returns>
        public List<ConsistencySampleDto> QueryConsitencySampleDto(ConsistencyGroupLoaction loaction, List<string> ids, Dictionary<string,string> curUints)
        {
            // Empty ids or null units give an empty list. Each id that cannot be resolved is
            // logged and skipped, so the result may be shorter than ids.
            if((null == ids) || (ids.Count <= 0))
            {
                return new List<ConsistencySampleDto>();
            }

            if(null == curUints)
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencySamplesQuerier.QueryConsitencySampleDto: failed, curUints is null.");
                return new List<ConsistencySampleDto>();
            }

            IConsistencyGroupRepository gReps = null;
            IConsistencySampleRepository sReps = null;
            lock (this)
            {
                gReps = groupRepository;
                sReps = sampleRepository;
            }

            IConsistencyGroup group = gReps.Query(loaction.GroupIdentify);
            if(null == group)
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencySamplesQuerier.QueryConsitencySampleDto: failed, group is null.");
                return new List<ConsistencySampleDto>();
            }

            List<ConsistencyGroupInControlParamRange> paramRanges = group.GroupInControlParams;
            List<ConsistencyGroupIVDInfo> ivdInfos = group.GroupIvdInfos;
            TargetValueType type = group.TargetValueType;
            string targetSerialNo = string.Empty;
            // In target mode with no instrument marked IsTargetIvd, targetSerialNo stays empty.
            // ConvertToSampleDto then reaches ComputeTargetDeviationRestlt, which throws
            // ArgumentNullException for an empty serial.
            if (type == TargetValueType.TargetIvdResult)
            {
                ConsistencyGroupIVDInfo info = ivdInfos.FirstOrDefault(p => p.IsTargetIvd);
                if (null != info)
                {
                    targetSerialNo = info.SerialNo;
                }
            }
            
            ConsistencyGroupRelatedSample relatedSample = null;
            Dictionary<string, List<ConsistencyTestSummary>> curTestMaps = null;
            List<IConsistencyTest> sampleTests = null;

            List<ConsistencySampleDto> dtoList = new List<ConsistencySampleDto>();
            foreach (string id in ids)
            {
                // Each sample is loaded from the repository, not the cache, so archive instances
                // and past days go through the same path.
                IConsistencySample sample = sReps.Query(id);
                if(null == sample)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ConsistencySamplesQuerier.QueryConsitencySampleDto: sample is null. id is {0}.",id);
                    continue;
                }

                relatedSample = group.GetGroupRelatedSample(id);
                if(null == relatedSample)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ConsistencySamplesQuerier.QueryConsitencySampleDto: relatedSample is null. id is {0}.",id);
                    continue;
                }
                sampleTests = sample.Tests;
                if (null == sampleTests)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ConsistencySamplesQuerier.QueryConsitencySampleDto: failed, tests is null. id is {0}",id);
                    continue;
                }
                // The group's related-test summaries for this sample are regrouped by instrument
                // serial. They decide which tests take part and which test is current for each
                // instrument.
                curTestMaps = GetInstrumentTestSummarys(relatedSample.RelatedTestSummarys);
                ConsistencySampleDto subDto = ConvertToSampleDto(sample, type, targetSerialNo, paramRanges, sampleTests, curTestMaps, curUints );
                if(null == subDto)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ConsistencySamplesQuerier.QueryConsitencySampleDto: sampleDto is null. id is {0}.",id);
                    continue;
                }
                dtoList.Add(subDto);
            }
            return dtoList;
        }

        /// <summary>
        /// 查询指定日期范围内质控组关联的所有质控样本
        /// </summary>
        /// <param name="loaction">质控组的数据库路径</param>
        /// <param name="start">起始日期</param>
        /// <param name="end">结束日期</param>
        /// <returns>质控样本的标识</returns>
        public List<string> QueryConsitencySamples(ConsistencyGroupLoaction loaction, DateTime start, DateTime end)
        {
            IConsistencyGroupRepository reps = null;
            lock (this)
            {
                reps = groupRepository;
            }
            IConsistencyGroup group = reps.Query(loaction.GroupIdentify);
            // The end day is inclusive. For start and end both on day D, the filter keeps creation
            // times from D 00:00 up to, but not including, D+1 00:00.
            List<ConsistencyGroupRelatedSample> relatedSamples = group.GroupRelatedSamples.FindAll(p => p.SampleCreateTime >= start.Date && p.SampleCreateTime < end.AddDays(1).Date);
            return relatedSamples.Select(p => p.SampleIdentifier).ToList();
        }

        /// <summary>
        /// 判断指定的质控样本是否符合指定的过滤条件
        /// </summary>
        /// <param name="sample">测试的质控样本</param>
        /// <param name="condition">过滤条件</param>
        /// <param name="curUnits">当前项目默认单位</param>
        /// <returns>true:符合 false:不符合</returns>
        public bool IsConformConsistencyCondition(IConsistencySample sample, ConsistencyGroupRelatedSample relatedSample, ConsistencyFilterCondition condition, Dictionary<string, string> curUnits)
        {
            // A null sample, condition or units, or a group location without an identifier, counts
            // as not matching.
            if((null == sample) || (null == condition))
            {
                return false;
            }
            if(null == curUnits)
            {
                return false;
            }
            ConsistencyGroupLoaction loc = condition.GroupInfo.GroupLocation;
            if((null == loc) || string.IsNullOrEmpty(loc.GroupIdentify))
            {
                return false;
            }

            DateTime createTime = sample.CreateTime.Date;
            // Uses the same inclusive day window as QueryConsitencySamples: a creation day equal
            // to EndDate's day still passes.
            if ((createTime < condition.StartDate.Date) || (createTime >= condition.EndDate.AddDays(1).Date))
            {
                return false;
            }

            string paramName = condition.FilterParam;
            // Without a filter parameter, without any limit, or without a known unit for the
            // parameter, the sample passes on the date check alone.
            if(string.IsNullOrEmpty(paramName))
            {
                return true;
            }
            if((false == condition.ParamDowmLimit.HasValue) && (false == condition.ParamUpLimit.HasValue))
            {  
                return true;
            }
        
            if(false == curUnits.ContainsKey(paramName))
            {  
                return true;
            }
            string curUnit = curUnits[paramName];
            double? down = condition.ParamDowmLimit;
            double? up = condition.ParamUpLimit;
            if(condition.ParamUnit != curUnit)
            {
                down = ConvertParamResult(paramName, down, condition.ParamUnit, curUnit);
                up = ConvertParamResult(paramName, up, condition.ParamUnit, curUnit);
            }

            ConsistencyGroupInfo group = condition.GroupInfo;
            List<ConsistencyGroupInControlParamRange> paramRanges = condition.GroupInfo.ParamRangeInfos;
            IEnumerable<ConsistencyGroupInstrumentInfo> ivdInfos = condition.GroupInfo.IvdInfos;
            TargetValueType type = group.TargetType;
            // GetTargetInstrument supplies the serial here, whereas QueryConsitencySampleDto picks
            // it from the group's IVD list.
            string targetSerialNo = group.GetTargetInstrument();

            Dictionary<string, List<ConsistencyTestSummary>> curTestMaps = GetInstrumentTestSummarys(relatedSample.RelatedTestSummarys);
            // The sample's full DTO is built, with deviations and ranges, only to read one value
            // from it.
            ConsistencySampleDto subDto = ConvertToSampleDto(sample, type, targetSerialNo, paramRanges, sample.Tests, curTestMaps,curUnits );
            if(null == subDto)
            {
                return false;
            }

            // GetCurrentTargetResult picks the value to test for this parameter and target type. A
            // missing or invalid value fails the condition.
            ConsistencyParamComputeResult compReult = subDto.GetCurrentTargetResult(paramName, type, targetSerialNo);
            if((null == compReult) || (false == ParamConstValues.Instance.IsParamResultValidComputeValue(compReult.Result)))
            {
                return false;
            }
            // Both limits are inclusive; see IsMatchDownAnUpLimit.
            return IsMatchDownAnUpLimit((double)compReult.Result, down, up);
        }

        /// <summary>
        /// 查询所有的可用的质控数据库路径
        /// </summary>
        /// <returns></returns>
        public List<ConsistencyGroupLoaction> QueryAllGroupLoaction()
        {
            List<ConsistencyGroupLoaction> loactions = new List<ConsistencyGroupLoaction>();

            IConsistencyGroupRepository reps = null;

            lock (this)
            {
                reps = groupRepository;
            }

            // Every group found in the master repository becomes a location tagged "master". Ids
            // whose group cannot be loaded are skipped.
            List<string> groupIds = reps.QueryAll().QueryIndex;
            foreach (string id in groupIds)
            {
                IConsistencyGroup group = groupRepository.Query(id);
                if (null != group)
                {
                    loactions.Add(new ConsistencyGroupLoaction(id, group.GroupName, "master"));
                }
            }

            // An empty result is replaced by a single Empty location, so callers always get at
            // least one entry, and GetQuerierInstance maps it back to the master instance.
            if(loactions.Count <= 0)
            {
                loactions.Add(ConsistencyGroupLoaction.Empty);
            }

            return loactions;
        }
        #endregion
        #region 静态数据
        /// <summary>
        /// Passed as the digit argument to every FmtCompare and FindParamRangeSection call in this
        /// class, so one change affects all limit, range and alarm comparisons.
        /// </summary>
        private static int CompareDigit = 5;

        /// <summary>
        /// The column aliases here are the names that FilterSampleModelViaMean and
        /// FilterSampleModelViaTargetIVD read from each DataRow; renaming one breaks those row
        /// lookups.
        /// </summary>
        private static string SelectQueryStr = "ConsistencySample.[Identifier] AS SampleIdentifier, ConsistencySample.[CreateTime] AS CreateTime, ConsistencyTest.[Identifier] AS TestIdentifier, ConsistencyTest.[AnalyseTime] AS AnalyseTime, ConsistencyTest.[InstrumentSerialNo] AS InstrumentSerialNo, ConsistencyParamObject.[Name] AS ParamName, ConsistencyParamObject.[Unit] AS Unit, ConsistencyParamObject.[Result] AS Result";
        /// <summary>
        /// The LEFT JOINs chain sample to test to parameter rows, giving one row per parameter of
        /// each test. The WHERE clause in QueryCommand then keeps a single parameter name.
        /// </summary>
        private static string FromQueryStr = "ConsistencySample LEFT JOIN ConsistencyTest ON (ConsistencySample.[Identifier] == ConsistencyTest.[SampleKey]) LEFT JOIN ConsistencyParamObject ON (ConsistencyTest.[Identifier] == ConsistencyParamObject.[TestKey])";
        /// <summary>
        /// Placeholders are {0} for the select list, {1} for the joined tables, {2} for the OR-ed
        /// identifier conditions and {3} for the parameter name. Rows come back ordered by sample
        /// creation time.
        /// </summary>
        private static string QueryCommand = "SELECT {0} FROM {1} WHERE ({2}) AND ConsistencyParamObject.[Name] = '{3}' ORDER BY ConsistencySample.[CreateTime]";

        #endregion

        #region 归档查询
        /// <summary>
        /// Static, so it is shared by all instances; it holds archive queriers keyed by location.
        /// </summary>
        private static readonly LruCache archiveQuerieres = new LruCache(5, 5);
        /// <summary>
        /// Static and set only through Initialize; GetArchiveQuerier reads it.
        /// </summary>
        private static IConsistencyRepositoryArchiver archiver = null;

        /// <summary>
        /// 生成归档数据查询
        /// </summary>
        /// <param name="loaction"></param>
        /// <returns></returns>
        private static object GetArchiveQuerier(object loaction)
        {
            // archiver must have been set by Initialize before any archive location is requested.
            ConsistencyArchive archive = archiver.GetRepository((ConsistencyGroupLoaction)loaction);
            // On creation the new instance has the archive's repositories but empty caches, so
            // cache-only lookups find nothing and the repository-backed calls do the work.
            IConsistencySamplesQuerier qurier = new ConsistencySamplesQuerier(archive.GroupRepository, archive.SampleRepository);
            return qurier;
        }
        #endregion

        #region 质控查询

        #region 基本转换操作

        /// <summary>
        /// 样本转换成质控样本DTO对象
        /// </summary>
        /// <param name="sample">样本对象</param>
        /// <param name="targetType">质控目标值类型</param>
        /// <param name="targetInstument">质控靶质控仪器序列号</param>
        /// <param name="groupInControlParams">质控允许的限值范围</param>
        /// <param name="instrumentTests">样本的测试信息</param>
        /// <param name="relatedTestSummarys">参与质控样本统计的测试摘要</param>
        /// <param name="curUints">当前项目默认单位</param>
        /// <returns>质控样本DTO对象</returns>
        private static ConsistencySampleDto ConvertToSampleDto(IConsistencySample sample
            , TargetValueType targetType, string targetInstument, List<ConsistencyGroupInControlParamRange> groupInControlParams
            , List<IConsistencyTest> instrumentTests
            , Dictionary<string,List<ConsistencyTestSummary>> relatedTestSummarys
            , Dictionary<string, string> curUints)
        {
            if(null == sample)
            {
                throw new ArgumentNullException("sample");
            }

            // Identifier and time come from the sample, while TestData and SampleID are filled
            // from ConvertTestToDto.
            ConsistencySampleDto sampleDto = new ConsistencySampleDto();
            sampleDto.Identifier = sample.Identifier;
            sampleDto.AnalysisTime = sample.CreateTime;
            string sampleNo = string.Empty;

            //生成样本对应的所有测试和测试对应的所有参数结果计算
            Dictionary<string, ConsistencyTestDto> dtoMaps = ConvertTestToDto(groupInControlParams, instrumentTests, relatedTestSummarys, curUints, out sampleNo);
            // The two modes write results to different places. Target mode annotates each
            // instrument's entries in dtoMaps, and mean mode also attaches separate MeanResults to
            // the DTO.
            if (targetType == TargetValueType.TargetIvdResult)
            {
                //靶值模式, 计算靶质控的偏差结果
                ComputeTargetDeviationRestlt(targetInstument, groupInControlParams, dtoMaps);
                //同时也保留靶仪器的参数偏差信息
                FillTargetValueParamRange(targetInstument, groupInControlParams, dtoMaps);
            }
            else
            {
                //均值模式, 计算与均值的偏差结果
                sampleDto.MeanResults = ComputeMeanDeviationRestlt(groupInControlParams, dtoMaps, curUints);

                //同时也保留均值的参数限值信息
                FillMeanValueParamRange(groupInControlParams, sampleDto.MeanResults);
            }
            sampleDto.TestData = dtoMaps;
            // SampleID is the distinct sample numbers of the participating tests joined with "+",
            // not the sample's own identifier.
            sampleDto.SampleID = sampleNo;
            return sampleDto;
        }

        /// <summary>
        /// 根据均值数据结果填充参数的范围限信息
        /// </summary>
        /// <param name="paramRanges">限制值范围信息</param>
        /// <param name="meanResults">均值结果</param>
        private static void FillMeanValueParamRange(List<ConsistencyGroupInControlParamRange> paramRanges, List<ConsistencyParamComputeResult> meanResults)
        {
            if(null == paramRanges)
            {
                throw new ArgumentNullException("paramRanges");
            }

            if(null == meanResults)
            {
                throw new ArgumentNullException("meanResults");
            }

            // Means get section limits from their own value; the per-instrument results already
            // received deviations from the mean in ComputeMeanDeviationRestlt.
            CalculateConsistencyParamRange(meanResults, paramRanges);
        }

        /// <summary>
        /// 根据计算结果计算指定范围内的限值段与偏差值
        /// </summary>
        /// <param name="computeResult">参数计算结果</param>
        /// <param name="paramRanges">参数允许的范围信息</param>
        internal static void CalculateConsistencyParamRange(List<ConsistencyParamComputeResult> computeResult, List<ConsistencyGroupInControlParamRange> paramRanges)
        {
            if (null == paramRanges)
            {
                throw new ArgumentNullException("paramRanges");
            }

            if (null == computeResult)
            {
                throw new ArgumentNullException("computeResult");
            }

            foreach (ConsistencyParamComputeResult result in computeResult)
            {
                // Results without a valid computed value are left untouched, as are parameters
                // without a configured range.
                if ((null == result) || (false == ParamConstValues.Instance.IsParamResultValidComputeValue(result.Result)))
                {
                    continue;
                }

                ConsistencyGroupInControlParamRange range = paramRanges.FirstOrDefault(p => p.ParamName == result.ParamName);
                if(null == range)
                {
                    continue;
                }

                double value = (double)result.Result;
                // The section is chosen by the result's own value and unit. No deviation is
                // computed here; only Low, Upper, the offset and the deviation type are copied.
                ConsistencyInControlParamRangeSection section = range.FindParamRangeSection(value, result.Unit,CompareDigit);
                if (null == section)
                {
                    // A value outside every section is marked OutOfSection and keeps its other
                    // fields.
                    result.ComputeResultSectionRangeType = ParamComputeResultSectionRangeType.OutOfSection;
                    continue;
                }
                result.Low = section.Low;
                result.Upper = section.Upper;
                result.OffSetValue = section.OffsetValue;
                result.ComputeResultSectionRangeType = ParamComputeResultSectionRangeType.OK;
                result.DeviationType = section.OffsetValType;
            }
        }

        /// <summary>
        /// 计算靶仪器的参数限值段
        /// </summary>
        /// <param name="targetInstrument">靶质控仪器序列号</param>
        /// <param name="paramRanges">质控参数限值范围</param>
        /// <param name="testData">进行质控计算的测试队列</param>
        private static void FillTargetValueParamRange(string targetInstrument, List<ConsistencyGroupInControlParamRange> paramRanges, Dictionary<string, ConsistencyTestDto> testData)
        {
            if(string.IsNullOrEmpty(targetInstrument))
            {
                throw new ArgumentNullException("targetInstrument");
            }

            if(null == paramRanges)
            {
                throw new ArgumentNullException("paramRanges");
            }

            if(null == testData)
            {
                throw new ArgumentNullException("testData");
            }

            // A missing target instrument or current test makes this a silent no-op, unlike
            // ComputeTargetDeviationRestlt, which traces the same cases.
            if(false == testData.ContainsKey(targetInstrument))
            {
                return;
            }

            ConsistencyTestDto dto = testData[targetInstrument];
            string curTest = dto.CurTest;
            if(false == dto.Results.ContainsKey(curTest))
            {
                return;
            }

            List<ConsistencyParamComputeResult> results = dto.Results[curTest];
            if(null == results)
            {
                return;
            }

            // Target values get section limits from their own value, because they are the
            // reference and carry no deviation.
            CalculateConsistencyParamRange(results, paramRanges);
        }

        /// <summary>
        /// 计算指定的质控组中参数靶值结果的偏差范围
        /// </summary>
        /// <param name="targetInstrument">参与计算的靶质控仪器</param>
        /// <param name="paramRanges">参数的限值范围</param>
        /// <param name="testData">当前质控组需统计的测试</param>
        private static void ComputeTargetDeviationRestlt(string targetInstrument,
            List<ConsistencyGroupInControlParamRange> paramRanges, Dictionary<string, ConsistencyTestDto> testData)
        {
            {
                if(string.IsNullOrEmpty(targetInstrument))
                {
                    throw new ArgumentNullException("targetInstrument");
                }

                if(null == paramRanges)
                {
                    throw new ArgumentNullException("paramRanges");
                }

                if(null == testData)
                {
                    throw new ArgumentNullException("testData");
                }

                if(false == testData.ContainsKey(targetInstrument))
                {
                    GenericLogger<TraceLogger>.RecordInfo("ConsistencySamplesQuerier.ComputeTargetDeviationRestlt: failed, testDto is null. targetSerial is {0}.",targetInstrument);
                    return;
                }

                ConsistencyTestDto dto = testData[targetInstrument];
                string curTest = dto.CurTest;
                if(false == dto.Results.ContainsKey(curTest))
                {
                    GenericLogger<TraceLogger>.RecordInfo("ConsistencySamplesQuerier.ComputeTargetDeviationRestlt: failed, targetResults is Empty. serial is {0}, curtest is {1}.", targetInstrument,curTest);
                    return;
                }

                // targetResults holds the target instrument's current-test values, and every other
                // instrument is measured against them parameter by parameter.
                List<ConsistencyParamComputeResult> targetResults = dto.Results[curTest];
                /*--------------迭代遍历中使用的临时数据----------------------*/
                ConsistencyTestDto testDto = null;
                List<ConsistencyParamComputeResult> instrumentResults = null;
                string paraName = string.Empty;
                /*--------------迭代遍历中使用的临时数据 end-------------------*/

                foreach (KeyValuePair<string, ConsistencyTestDto> srcDto in testData)
                {
                    /*------------------靶仪器的结果由FillTargetValueParamRange计算-------------------*/
                    if(srcDto.Key == targetInstrument)
                    {
                        continue;
                    }
                    testDto = srcDto.Value;

                    curTest = testDto.CurTest;
                    if (false == testDto.Results.ContainsKey(curTest))
                    {
                        continue;
                    }
                    // An instrument needs a current test to take part, but then all of its
                    // analysed tests are compared, not only the current one. With tests T1 and T2
                    // on instrument B, both get deviations from the target's current value.
                    instrumentResults = testDto.Results.SelectMany(r => r.Value).ToList();
                    foreach (ConsistencyParamComputeResult result in instrumentResults)
                    {
                        /*---------------begin 避免迭代中的变量捕获 --------------------*/
                        paraName = (result.ParamName);
                        /*---------------end 避免迭代中的变量捕获--------------------*/

                        ComputeResultDeviation(paraName, paramRanges, result, targetResults.FirstOrDefault(p => p.ParamName == paraName));
                    }
                }
            }
        }

        /// <summary>
        /// 计算各个参与质控的样本相对均值的偏差结果
        /// </summary>
        /// <param name="paramRanges">质控均值限值范围</param>
        /// <param name="testData">参与质控计算的测试仪器的结果</param>
        /// <param name="curUints">当前项目的单位</param>
        /// <returns>结果的均值结果</returns>
        private static List<ConsistencyParamComputeResult> ComputeMeanDeviationRestlt(
            List<ConsistencyGroupInControlParamRange> paramRanges, Dictionary<string, ConsistencyTestDto> testData, Dictionary<string, string> curUints)
        {
            if(null == paramRanges)
            {
                throw new ArgumentNullException("paramRanges");
            }

            if(null == testData)
            {
                throw new ArgumentNullException("testData");
            }

            if(null == curUints)
            {
                throw new ArgumentNullException("curUints");
            }

            // Means use only each instrument's current test. The loops below then give every test
            // of every instrument, current or not, a deviation from the mean of its parameter.
            List<ConsistencyParamComputeResult> meanRestlt = StatisticsMeanResults(paramRanges, testData, curUints);
            /*--------------迭代遍历中使用的临时数据----------------------*/
            ConsistencyTestDto testDto = null;
            Dictionary<string, List<ConsistencyParamComputeResult>> results = null;
            List<ConsistencyParamComputeResult> instrumentResults = null;
            /*--------------迭代遍历中使用的临时数据 end-------------------*/

            foreach (KeyValuePair<string, ConsistencyTestDto> kvp in testData)
            {
                testDto = kvp.Value;
                results = testDto.Results;

                foreach (KeyValuePair<string, List<ConsistencyParamComputeResult>> kvp1 in results)
                {
                    instrumentResults = kvp1.Value;

                    foreach (ConsistencyParamComputeResult result in instrumentResults)
                    {
                        ComputeResultDeviation(result.ParamName, paramRanges, result, meanRestlt.FirstOrDefault(p=>p.ParamName == result.ParamName));
                    }
                }
            }
            // The returned list is stored as MeanResults and later receives range data in
            // FillMeanValueParamRange.
            return meanRestlt;
        }

        /// <summary>
        /// 统计各个样本的均值
        /// </summary>
        /// <param name="paramRanges">参与质控的参数范围</param>
        /// <param name="testData">参与质控的测试队列</param>
        /// <param name="curUints">当前项目单位</param>
        /// <returns></returns>
        private static List<ConsistencyParamComputeResult> StatisticsMeanResults(List<ConsistencyGroupInControlParamRange> paramRanges,
            Dictionary<string, ConsistencyTestDto> testData, Dictionary<string, string> curUints)
        {
            if (null == testData)
            {
                throw new ArgumentNullException("testData");
            }

            if (null == curUints)
            {
                throw new ArgumentNullException("curUints");
            }

            List<ConsistencyParamComputeResult> meanResults = new List<ConsistencyParamComputeResult>();
            string curUnit = string.Empty;
            /*--------------迭代遍历中使用的临时数据----------------------*/
            ConsistencyTestDto testDto = null;
            string paramName = string.Empty;
            string curTest = string.Empty;
            string unit = string.Empty;
            ConsistencyParamComputeResult instrumentParam = null;
            /*--------------迭代遍历中使用的临时数据 end-------------------*/
            int count = 0;
            foreach (ConsistencyGroupInControlParamRange range in paramRanges)
            {
                paramName = range.ParamName;
                // Parameters without a current unit are skipped, so they get no mean and no mean
                // deviation.
                unit = curUints.ContainsKey(paramName) ? curUints[paramName] : null;
                if (null == unit)
                {
                    continue;
                }

                List<double> results = new List<double>();
                foreach (KeyValuePair<string, ConsistencyTestDto> kvp in testData)
                {
                    testDto = kvp.Value;
                    curTest = testDto.CurTest;
                    if (false == testDto.Results.ContainsKey(curTest))
                    {
                        continue;
                    }
                    List<ConsistencyParamComputeResult> instrumentResults = testDto.Results[curTest];
                    instrumentParam = instrumentResults.FirstOrDefault(p => p.ParamName == paramName);
                    if((null == instrumentParam) || (false == ParamConstValues.Instance.IsParamResultValidComputeValue(instrumentParam.Result)))
                    {
                        continue;
                    }

                    // Values are converted to the current unit so that instruments reporting in
                    // other units can be averaged. A -1 from a failed conversion, like any
                    // negative value, is left out.
                    double value = ConvertParamResult(paramName, instrumentParam.Result, instrumentParam.Unit, unit);
                    if(value < 0)
                    {
                        continue;
                    }
                    results.Add(value);
                }

                count = results.Count;
                if (count <= 0)
                {
                    continue;
                }

                // Example: current values 4.0, 4.2 and 4.4 from three instruments give 12.6 / 3 =
                // 4.2, which is then rounded by ParamCalService for this parameter and unit.
                double mean = results.Sum() / count;
                double meanRound = (double)ParamCalService.RoundVaule(mean, paramName, unit);
                // The mean starts with no range or deviation; FillMeanValueParamRange adds the
                // range later.
                meanResults.Add(new ConsistencyParamComputeResult(paramName, meanRound, null, null,
                    ParamComputeResultSectionRangeType.None, null, OffsetType.PercentVal, unit, HighLowAlaram.None, null));
            }
            return meanResults;
        }

        /// <summary>
        /// 计算质控结果的偏差值
        /// </summary>
        /// <param name="paraName">参数名称</param>
        /// <param name="paramRanges">质控参数的范围</param>
        /// <param name="result">待匹配范围的参数</param>
        /// <param name="targetResult">质控靶值参数</param>
        private static void ComputeResultDeviation(string paraName, List<ConsistencyGroupInControlParamRange> paramRanges, ConsistencyParamComputeResult result, ConsistencyParamComputeResult targetResult)
        {
            // Both values must be valid computed values; otherwise the result is left as it was.
            if((null == targetResult) || (false == ParamConstValues.Instance.IsParamResultValidComputeValue(targetResult.Result)))
            {
                return;
            }

            if ((null == result) || (false == ParamConstValues.Instance.IsParamResultValidComputeValue(result.Result)))
            {
                return;
            }

            double targetValue = (double)targetResult.Result;
            double value = (double)result.Result;
            
            ConsistencyGroupInControlParamRange range = paramRanges.FirstOrDefault(p => p.ParamName == result.ParamName);
            if ((null == range))
            {
                return;
            }

            // The section is chosen by the target value, not the measured value, so every
            // instrument for a parameter is judged against the same section.
            ConsistencyInControlParamRangeSection section = range.FindParamRangeSection(targetValue, result.Unit, CompareDigit);
            if (null == section)
            {
                result.ComputeResultSectionRangeType = ParamComputeResultSectionRangeType.OutOfSection;
                return;
            }

            OffsetType offsetType = section.OffsetValType;
            result.DeviationType = offsetType;
            result.OffSetValue = section.OffsetValue;
            result.Low = section.Low;
            result.Upper = section.Upper;
            result.ComputeResultSectionRangeType = ParamComputeResultSectionRangeType.OK;
            if (offsetType == OffsetType.AbsoluteVal)
            {
                // Absolute mode: a target of 4.0 and a value of 4.4 give 0.4.
                result.Deviation = value - targetValue;
            }
            else
            {
                if(0 != targetValue)
                {
                    // Percent mode: a target of 4.0 and a value of 4.4 give 0.4 / 4.0 * 100 = 10.
                    // A zero target leaves Deviation unset by this method.
                    result.Deviation = (value - targetValue) / targetValue * 100 ;
                }
            }
            // The alarm compares the deviation with the section's offset, in the same mode as the
            // deviation itself.
            if(result.Deviation.HasValue)
            {
                result.Alaram = ComputeHighLowAlaram(section.OffsetValue, (double)result.Deviation);
            }
            else
            {
                result.Alaram = HighLowAlaram.None;
            }
        }

        /// <summary>
        /// 将样本的测试转换成ConsistencyTestDto对象
        /// </summary>
        /// <param name="paramRanges">参与转换的参数范围</param>
        /// <param name="tests">参与转换的测试数组</param>
        /// <param name="relatedTestSummarys">仪器-测试摘要映射</param>
        /// <param name="curUints">当前项目单位</param>
        /// <param name="sampleNo">返回的样本编号</param>
        /// <returns>转换的结果</returns>
        private static Dictionary<string, ConsistencyTestDto> ConvertTestToDto(List<ConsistencyGroupInControlParamRange> paramRanges,
            List<IConsistencyTest> tests, Dictionary<string, List<ConsistencyTestSummary>> relatedTestSummarys, Dictionary<string, string> curUints, out string sampleNo)
        {
            if(null == paramRanges)
            {
                throw new ArgumentNullException("paramRanges");
            }

            if(null == tests)
            {
                throw new ArgumentNullException("tests");
            }

            if(null == relatedTestSummarys)
            {
                throw new ArgumentNullException("relatedTestSummarys");
            }

            sampleNo = string.Empty;
            Dictionary<string, ConsistencyTestDto> dtoMaps = new Dictionary<string, ConsistencyTestDto>();
            string testId = string.Empty;
            string serial = string.Empty;
            IConsistencyTest sTest = null;
            List<ConsistencyTestSummary> targetTests = null;
            Dictionary<string, List<ConsistencyParamComputeResult>> paramCompData = null;

            List<string> relatedSampleIds = new List<string>();

            Dictionary<string, ConsistencyTestAnalyseInfo> analyseInfos = new Dictionary<string, ConsistencyTestAnalyseInfo>();
            // Builds one ConsistencyTestDto per instrument serial in relatedTestSummarys, even
            // when none of that instrument's tests can be resolved.
            foreach (KeyValuePair<string, List<ConsistencyTestSummary>> rT in relatedTestSummarys)
            {
                serial = rT.Key;
                targetTests = rT.Value;
                dtoMaps[serial] = new ConsistencyTestDto();
                paramCompData = new Dictionary<string, List<ConsistencyParamComputeResult>>();
                foreach (ConsistencyTestSummary test in targetTests)
                {
                    if(null == test.AnalyseTime)
                    {
                        continue;
                    }
                    testId = test.TestIdentifier;
                    if(test.SelectedState != TestSeclectState.NoSelect)
                    {
                        // Any state other than NoSelect marks the current test, and a later
                        // selected test in list order overwrites an earlier one.
                        dtoMaps[serial].CurTest = testId;
                    }

                    // CurTest is set before this lookup, so it may name a test with no entry in
                    // Results; callers check Results.ContainsKey(CurTest) for this case.
                    sTest = tests.FirstOrDefault(p => p.Identifier == testId);
                    if (null == sTest)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("ConsistencySamplesQuerier.ConvertTestToDto: test is null, test is {0}.", testId);
                        continue;
                    }

                    ConsistencyTestAnalyseInfo info = new ConsistencyTestAnalyseInfo();
                    info.AnalysisTime = (DateTime)test.AnalyseTime;
                    info.Tester = sTest.AnalyseInfo.Tester;
                    dtoMaps[serial].AnalyseInfos[testId] = info;

                    relatedSampleIds.Add(sTest.SampleID);
                    paramCompData[testId] = GetParamComputeResults(sTest, paramRanges, curUints);
                }
                dtoMaps[serial].Results = paramCompData;
            }
            // Example: tests from samples A, A and B produce the sample number "A+B".
            sampleNo = string.Join("+", relatedSampleIds.Distinct());
            
            return dtoMaps;
        }

        /// <summary>
        /// 根据测试参数与质控参数的交集计算参数的结果值
        /// </summary>
        /// <param name="test">质控测试</param>
        /// <param name="paramRanges">参与计算的参数范围</param>
        /// <param name="curUints">当前质控项目单位</param>
        /// <returns></returns>
        private static List<ConsistencyParamComputeResult> GetParamComputeResults(IConsistencyTest test, List<ConsistencyGroupInControlParamRange> paramRanges, Dictionary<string, string> curUints)
        {
            if(null == test)
            {
                throw new ArgumentNullException("test");
            }

            if(null == paramRanges)
            {
                throw new ArgumentNullException("paramRanges");
            }

            if(null == curUints)
            {
                throw new ArgumentNullException("curUints");
            }

            string paramUnit = string.Empty;
            ParamObject testParam = null;
            object converted = null;
            List<ConsistencyParamComputeResult> results = new List<ConsistencyParamComputeResult>();
            string paramName = string.Empty;

            foreach (ConsistencyGroupInControlParamRange param in paramRanges)
            {
                paramName = param.ParamName;
                // A result is produced only for a parameter that is in both the group's ranges and
                // the test and that has a known current unit. The output follows paramRanges
                // order.
                testParam = test.Parameters.FirstOrDefault(p => p.Name == paramName);
                if ((null == testParam) || (false == curUints.ContainsKey(paramName)))
                {
                    continue;
                }

                paramUnit = curUints[paramName];
                // Results are stored in the current unit, so later comparison with target values
                // and means works in one unit per parameter.
                converted = UnitConvertor.UnitConvert(paramName, testParam.Unit, paramUnit, testParam.Result, null);

                results.Add(new ConsistencyParamComputeResult(param.ParamName, converted, null, null,
                    ParamComputeResultSectionRangeType.None, null,OffsetType.PercentVal, paramUnit, HighLowAlaram.None, null));
            }
            return results;
        }

        /// <summary>
        /// 将质控样本结果转换为仪器与测试总结映射关系
        /// </summary>
        /// <param name="testSummaries">测试样本总结</param>
        /// <returns>Key: 仪器序列号,Value: 该仪器中参数的测试总结</returns>
        private static Dictionary<string,List<ConsistencyTestSummary>> GetInstrumentTestSummarys(List<ConsistencyTestSummary> testSummaries)
        {
            Dictionary<string, List<ConsistencyTestSummary>> keyPairs = new Dictionary<string,List<ConsistencyTestSummary>>();
            string serial = string.Empty;
            foreach(ConsistencyTestSummary summary in testSummaries)
            {
                // Summaries without an analysis time are dropped. Order within each instrument
                // follows the input list, which decides the current test in ConvertTestToDto.
                if(null == summary.AnalyseTime)
                {
                    continue;
                }
                serial = summary.InstrumentSerialNo;
                if(false == keyPairs.ContainsKey(serial))
                {
                    keyPairs[serial] = new List<ConsistencyTestSummary>();
                }
                keyPairs[serial].Add(summary);
            }
            return keyPairs;
        }

        #endregion

        #region 查询过滤
        /// <summary>
        /// 根据过滤条件将质控组查询结果转换为前端limit配置界面需要显示的集合
        /// </summary>
        /// <param name="relatedSamples">质控组关联的样本</param>
        /// <returns>与前端limit配置界面需要显示的集合</returns>
        private static List<ConsistencySampleModel> FilterConsitencySampleModel(List<ConsistencyGroupRelatedSample> relatedSamples)
        {
            List<ConsistencySampleModel> result = new List<ConsistencySampleModel>();
            foreach (ConsistencyGroupRelatedSample sample in relatedSamples)
            {
                ConsistencySampleModel sampleModel = new ConsistencySampleModel(sample.SampleIdentifier, sample.SampleCreateTime);
                List<ConsistencyTestSummary> tests = sample.RelatedTestSummarys;
                List<ConsistencyTestModel> testModels = new List<ConsistencyTestModel>();
                foreach (ConsistencyTestSummary test in tests)
                {
                    if (null == test.AnalyseTime)
                    {
                        continue;
                    }

                    // There is one test model per instrument: the first analysed test creates it
                    // and later tests of that instrument add their ids. A sample with no analysed
                    // tests is still returned, with an empty list.
                    ConsistencyTestModel testModel = testModels.FirstOrDefault(p => p.InstrumentSerialNo == test.InstrumentSerialNo);
                    if (null == testModel)
                    {
                        testModel = new ConsistencyTestModel(test.InstrumentSerialNo, test.TestIdentifier);
                        testModels.Add(testModel);
                    }
                    else
                    {
                        testModel.TestIds.Add(test.TestIdentifier);
                    }
                }
                sampleModel.TestModels = testModels;
                result.Add(sampleModel);
            }
            return result;
        }

        /// <summary>
        /// 查询符合条件的过滤信息
        /// </summary>
        /// <param name="connectionString">数据库连接路径</param>
        /// <param name="sampleIds">过滤质控样本编号范围</param>
        /// <param name="filterParam">过滤参数</param>
        /// <returns>符合条件的参数结果集合</returns>
        private static DataTable QuerySampleSummaries(string connectionString, List<string> sampleIds, string filterParam)
        {
            if(string.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentNullException("connectionString");
            }

            if(string.IsNullOrEmpty(filterParam))
            {
                throw new ArgumentNullException("filterParam");
            }

            if((null == sampleIds) || (sampleIds.Count <= 0))
            {
                // No ids returns null, which FillConsitencySampleModels turns into an empty
                // result.
                return null;
            }

            DataTable summarys = null;
            try
            {
                // Ids are queried in slices built with a size argument of 200, which keeps each
                // OR-list bounded. The per-slice tables are merged into the first one.
                List<IList<string>> subIds = CollectionAdditory.Split(sampleIds, 200);
                foreach (IList<string> slicedIds in subIds)
                {
                    // Single quotes in each id are doubled inside the SQL literal, and a null id
                    // becomes an empty literal.
                    List<string> subConditions = slicedIds.ToList<string>().ConvertAll(p => string.Format("ConsistencySample.[Identifier] = '{0}'", (p ?? string.Empty).Replace("'", "''")));
                    string subCmd =  string.Format(QueryCommand, SelectQueryStr, FromQueryStr, string.Join(" OR ", subConditions), filterParam.Replace("'", "''"));

                    DataTable dataTable = DBOptService.SingleFind(connectionString, subCmd);
                    if (null == summarys)
                    {
                        summarys = dataTable;
                    }
                    else
                    {
                        // Merge appends the rows of later slices to the first table. ORDER BY
                        // applies within each slice, so the merged table is ordered per slice
                        // only.
                        summarys.Merge(dataTable);
                    }
                }  
                return summarys;
            }
            catch(Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if(ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                // Non-critical failures are logged and reported as null.
                return null;
            }
        }

        /// <summary>
        /// 最终的质控样本筛选结果
        /// </summary>
        /// <param name="dataTable">质控批次数据库命令查询结果</param>
        /// <param name="paramName">质控结果过滤参数</param>
        /// <param name="paramUnit">质控过滤参数的单位</param>
        /// <param name="down">过滤的下限</param>
        /// <param name="up">过滤的上限</param>
        /// <param name="sampleCurTests">样本与测试映射</param>
        /// <returns>质控批次编辑界面关心的对象集合</returns>
        private static List<ConsistencySampleModel> FilterSampleModelViaMean(DataTable dataTable, string paramName, string paramUnit, double? down, double? up, Dictionary<string, List<string>> sampleCurTests)
        {
            List<ConsistencySampleModel> results = new List<ConsistencySampleModel>();
            List<string> matchSamples = new List<string>();
            Dictionary<string, List<double>> means = new Dictionary<string, List<double>>();
            foreach (DataRow row in dataTable.Rows)
            {
                string sampleId = (string)row["SampleIdentifier"];
                string serialNo = (string)row["InstrumentSerialNo"];
                string testId = (string)row["TestIdentifier"];
                DateTime createTime = (DateTime)row["CreateTime"];
                // Every row, current or not, is recorded in the models, so the result shows all
                // tests of each matching sample.
                UpdateSampleModels(results, sampleId, serialNo, testId, createTime);
                // Only the selected, analysed tests from GetCurrentTests feed the mean.
                if(!sampleCurTests.ContainsKey(sampleId) || !sampleCurTests[sampleId].Contains(testId))
                {
                    continue;
                }
                double convertedResult = ConvertParamResult(paramName, row["Result"], (string)row["Unit"], paramUnit);
                if (convertedResult < 0)
                {
                    continue;
                }
                
                if(!means.ContainsKey(sampleId))
                {
                    means[sampleId] = new List<double>() {convertedResult};
                    continue;
                }
                means[sampleId].Add(convertedResult);
            }

            int count = 0;
            foreach(KeyValuePair<string,List<double>> kvp in means)
            {
                count = kvp.Value.Count;
                if(count <= 0)
                {
                    continue;
                }
                // Example: current results of 4.0 and 4.4 give 4.2, so with limits of 4.1 to 4.3
                // the sample matches. This mean is not rounded, unlike the one in
                // StatisticsMeanResults.
                double sum = kvp.Value.Sum() / count;
                if (IsMatchDownAnUpLimit(sum, down, up))
                {
                    matchSamples.Add(kvp.Key);
                }
            } 
            // Only models of matching samples are kept; a sample with no valid current value never
            // matches.
            return results.FindAll(p => matchSamples.Contains(p.SampleIdentifier));
        }
        
        /// <summary>
        /// 最终的质控样本筛选结果
        /// </summary>
        /// <param name="dataTable">质控批次数据库命令查询结果</param>
        /// <param name="paramName">质控结果过滤参数</param>
        /// <param name="paramUnit">质控过滤参数的单位</param>
        /// <param name="down">过滤的下限</param>
        /// <param name="up">过滤的上限</param>
        /// <param name="targetInstument">质控靶仪器</param>
        /// <param name="sampleCurTests">样本与测试映射</param>
        /// <returns>质控批次编辑界面关心的对象集合</returns>
        private static List<ConsistencySampleModel> FilterSampleModelViaTargetIVD(DataTable dataTable, string paramName, string paramUnit, double? down, double? up, string targetInstument,
            Dictionary<string, List<string>> sampleCurTests)
        {
            List<ConsistencySampleModel> results = new List<ConsistencySampleModel>();
            List<string> matchSamples = new List<string>();

            foreach(DataRow row in dataTable.Rows)
            {
                string sampleId = (string)row["SampleIdentifier"];
                string serialNo = (string)row["InstrumentSerialNo"];
                string testId = (string)row["TestIdentifier"];
                DateTime createTime = (DateTime) row["CreateTime"];
                UpdateSampleModels(results, sampleId, serialNo, testId, createTime);

                // Rows from other instruments only build the models; the decision rests on the
                // target instrument's current test.
                if (serialNo != targetInstument)
                {
                    continue;
                }

                if (!sampleCurTests.ContainsKey(sampleId) || !sampleCurTests[sampleId].Contains(testId))
                {
                    continue;
                } 

                // One passing row is enough to mark the sample. Repeated marks do no harm because
                // the list is only used with Contains.
                if(IsMatchParamCondition(paramName,row["Result"], (string)row["Unit"], paramUnit, down, up))
                {
                    matchSamples.Add(sampleId);
                }
            }    
             
            return results.FindAll(p  => matchSamples.Contains(p.SampleIdentifier));
        }

        /// <summary>
        /// 获取当前项目质控样本关联的测试范围
        /// </summary>
        /// <param name="relatedSamples">当前质控组所有样本</param>
        /// <returns>质控样本-关联的测试范围</returns>
        private static Dictionary<string, List<string>> GetCurrentTests(List<ConsistencyGroupRelatedSample> relatedSamples)
        {
            if(null == relatedSamples)
            {
                throw new ArgumentNullException("relatedSamples");
            }

            Dictionary<string, List<string>> curTests = new Dictionary<string,List<string>>();
            foreach(ConsistencyGroupRelatedSample group in relatedSamples)
            {
                string sampleId = group.SampleIdentifier;
                // A repeated SampleIdentifier in relatedSamples starts a new list that replaces
                // the earlier one.
                curTests[sampleId] = new List<string>();
                List<ConsistencyTestSummary> summarys = group.RelatedTestSummarys;
                foreach(ConsistencyTestSummary summary in summarys)
                {
                    // Tests marked NoSelect, or never analysed, are excluded.
                    if(summary.SelectedState == TestSeclectState.NoSelect)
                    {
                        continue;
                    }

                    if(null == summary.AnalyseTime)
                    {
                        continue;
                    }
                    curTests[sampleId].Add(summary.TestIdentifier);
                }
            }
            return curTests;
        }

        /// <summary>
        /// 更新ConsistencySampleModel的checked与not checked信息
        /// </summary>
        /// <param name="samples">检查或未检查集合</param>
        /// <param name="identifier">样本编号</param>
        /// <param name="serialNo">检查仪器序列号</param>
        /// <param name="testIdentifier">检查测试编号</param>
        /// <param name="createTime">检查时间</param>
        private static void UpdateSampleModels(List<ConsistencySampleModel> samples, string identifier, string serialNo, string testIdentifier, DateTime createTime)
        {
            if (null == samples)
            {
                throw new ArgumentNullException("samples");
            }

            if (string.IsNullOrEmpty(identifier))
            {
                throw new ArgumentException("identifier");
            }

            if (string.IsNullOrEmpty(serialNo))
            {
                throw new ArgumentException("serialNo");
            }

            if (string.IsNullOrEmpty(testIdentifier))
            {
                throw new ArgumentException("testIdentifier");
            }

            // A model is added only when none exists for the identifier, so each sample has
            // exactly one model, and the first row for it supplies the first test.
            ConsistencySampleModel sample = samples.LastOrDefault(p => p.SampleIdentifier == identifier);
            if (null == sample)
            {
                sample = new ConsistencySampleModel(identifier,createTime);
                ConsistencyTestModel test = new ConsistencyTestModel(serialNo, testIdentifier);
                sample.TestModels.Add(test);
                samples.Add(sample);
                return;
            }

            // Within a sample, one test model per instrument serial collects the test ids in row
            // order.
            ConsistencyTestModel lastTest = sample.TestModels.LastOrDefault(p => p.InstrumentSerialNo == serialNo);
            if(null == lastTest)
            {
                lastTest = new ConsistencyTestModel(serialNo, testIdentifier);
                sample.TestModels.Add(lastTest);
                return;
            }
             lastTest.TestIds.Add(testIdentifier);
        }

        /// <summary>
        /// 过滤输入样本是否符合限制条件
        /// </summary>
        /// <param name="paramName">限制参数名称</param>
        /// <param name="result">限制参数结果</param>
        /// <param name="resUnit">限制参数结果的单位</param>
        /// <param name="desUnit">参考单位</param>
        /// <param name="down">限制参数的最低值</param>
        /// <param name="up">限制参数的最高值</param>
        /// <returns></returns>
        private static bool IsMatchParamCondition(string paramName, object result, string resUnit, string desUnit, double? down, double? up)
        {
            double value = ConvertParamResult(paramName, result, resUnit, desUnit);
            // A value that is invalid or fails conversion comes back as -1 and never matches.
            if(value < 0)
            {
                return false;
            }
            return IsMatchDownAnUpLimit(value, down, up);
        }

        /// <summary>
        /// 判断某个结果是否大于down 小于up
        /// </summary>
        /// <param name="result">所匹配的结果</param>
        /// <param name="down">过滤的下限</param>
        /// <param name="up">过滤的上限</param>
        /// <returns></returns>
        private static bool IsMatchDownAnUpLimit(double result, double? down, double? up)
        {
            // A missing or negative limit is ignored, so -1 from ConvertParamResult means no
            // bound. Both limits are inclusive, compared through FmtCompare with CompareDigit:
            // with down 4.0 and up 5.0, a result of 5.0 passes and 5.1 fails.
            if (down.HasValue && down.Value >= 0)
            {
                if (FloatCompare.FmtCompare(result, (double)down, CompareDigit) < 0)
                {
                    return false;
                }
            }

            if (up.HasValue && up.Value >= 0)
            {
                if (FloatCompare.FmtCompare(result, (double)up, CompareDigit) > 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 转换参数的结果
        /// </summary>
        /// <param name="paramName">参数名称</param>
        /// <param name="result">结果对象</param>
        /// <param name="resUnit">当前参数的单位</param>
        /// <param name="desUnit">待转换的单位</param>
        /// <returns></returns>
        private static double ConvertParamResult(string paramName, object result, string resUnit, string desUnit)
        {
            // -1 marks an unusable value, both before and after unit conversion. Callers test for
            // a negative number, so a real negative converted value is treated the same way.
            if (false == ParamConstValues.Instance.IsParamResultValidComputeValue(result))
            {
                return -1;
            }
            object converted = UnitConvertor.UnitConvert(paramName, resUnit, desUnit, result, null);
            if (false == ParamConstValues.Instance.IsParamResultValidComputeValue(converted))
            {
                return -1;
            }
            return (double)converted;
        }

        /// <summary>
        /// 计算结果的偏向位置
        /// </summary>
        /// <param name="offsetValue"></param>
        /// <param name="deviation"></param>
        /// <returns></returns>
        private static HighLowAlaram ComputeHighLowAlaram(double? offsetValue, double deviation)
        {
            // No offset means no alarm.
            if (false == offsetValue.HasValue)
            {
                return HighLowAlaram.None;
            }
            // Both bounds are inclusive. With an offset of 5, deviations of 5 and 7 give High, -5
            // gives Low and 3 gives None.
            if (FloatCompare.FmtCompare(deviation, (double)offsetValue, CompareDigit) >= 0)
            {
                return HighLowAlaram.High;
            }
            if (FloatCompare.FmtCompare(deviation, -(double)offsetValue, CompareDigit) <= 0)
            {
                return HighLowAlaram.Low;
            }
            return HighLowAlaram.None;
        }
        #endregion
        #endregion
    }
}
