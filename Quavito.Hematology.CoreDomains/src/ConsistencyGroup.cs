/*
 * Holds one quality-control group as an aggregate: its name, creation time, target value type, and
 * five lists of controls, sample types, rack orders, parameter ranges and collected related
 * samples, with the lists guarded by a lock on the instance. The five list getters hand out fresh
 * lists of element clones. The four list Update methods clear the stored list and refill it with
 * clones. Methods that add or replace a related sample re-sort the related samples by
 * SampleCreateTime. Every method that changes a sample's tests, and UpdateRelatedSample, ends by
 * calling SetSelectedTest, which re-sorts that sample's tests by AnalyseTime and redistributes the
 * selection states per instrument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains {
    /// <summary>
    /// 质控品质控组对象
    /// </summary>
    internal class ConsistencyGroup : ARWithSnapShot<string,DataSetSnapshot>,IConsistencyGroup
    {
        /// <summary>
        /// 质控组创建时间
        /// </summary>
        private DateTime createTime = DateTime.MinValue;

        /// <summary>
        /// 质控组创建时间
        /// </summary>
        public DateTime CreateTime {
            get { return createTime;}
            internal set { createTime = value; }
        }

        /// <summary>
        /// 质控组名称
        /// </summary>
        private string groupName = string.Empty;

        private TargetValueType targetValueType;
        /// <summary>
        /// 质控组名称
        /// </summary>
        public string GroupName {
            get { return groupName; }
            set { groupName = value; }
        }

        /// <summary>
        /// Read and written without taking SyncObj, unlike the list properties below.
        /// </summary>
        public TargetValueType TargetValueType
        {
            get { return targetValueType; }
            set { targetValueType = value; }
        }
        /// <summary>
        /// 质控组包含质控品列表
        /// </summary>
        private List<ConsistencyGroupIVDInfo> groupIvdInfos= new List<ConsistencyGroupIVDInfo>();

        /// <summary>
        /// 质控组包含质控品列表
        /// </summary>
        public List<ConsistencyGroupIVDInfo> GroupIvdInfos {
            get {
                // Copies the list element by element under the lock, so editing the returned list
                // or its items does not change the group; changes take effect only through
                // UpdateIvdInfos or the internal setter.
                lock(SyncObj){
                    List<ConsistencyGroupIVDInfo> cloneIvdInfos = new List<ConsistencyGroupIVDInfo>();
                    foreach (var ivdInfo in groupIvdInfos){
                        cloneIvdInfos.Add((ConsistencyGroupIVDInfo)ivdInfo.Clone());
                    }
                    return cloneIvdInfos;
                }
            }
            // Stores the given list reference itself rather than copies, so later changes the
            // caller makes to that list show up in the group.
            internal set {
                lock(SyncObj){
                    groupIvdInfos = value;
                }
            }
        }

        /// <summary>
        /// 质控组包含样本类型列表
        /// </summary>
        private List<ConsistencyGroupSampleInfo> groupSampleInfos=new List<ConsistencyGroupSampleInfo>();

        /// <summary>
        /// 质控组包含样本类型
        /// </summary>
        public List<ConsistencyGroupSampleInfo> GroupSampleInfos {
            get {
                // Same clone-on-read pattern as GroupIvdInfos; the internal setter below likewise
                // keeps the caller's list reference.
                lock(SyncObj){
                    List<ConsistencyGroupSampleInfo> cloneSampleInfos = new List<ConsistencyGroupSampleInfo>();
                    foreach (var sampleInfo in groupSampleInfos){
                        cloneSampleInfos.Add((ConsistencyGroupSampleInfo)sampleInfo.Clone());
                    }
                    return cloneSampleInfos;
                }
            }
            internal set {
                lock(SyncObj){
                    groupSampleInfos = value;
                }
            }
        }

        /// <summary>
        /// 组与架子关系列表
        /// </summary>
        private List<ConsistencyGroupRackOrder> groupRackOrders  = new List<ConsistencyGroupRackOrder>();

        /// <summary>
        /// 组与架子关系
        /// </summary>
        public List<ConsistencyGroupRackOrder> GroupRackOrders {
            get {
                lock(SyncObj){
                    List<ConsistencyGroupRackOrder> cloneRackOrders = new List<ConsistencyGroupRackOrder>();
                    foreach (var rackOrder in groupRackOrders){
                        cloneRackOrders.Add((ConsistencyGroupRackOrder)rackOrder.Clone());
                    }
                    return cloneRackOrders;
                }
            }
            internal set {
                lock(SyncObj){
                    groupRackOrders = value;
                }
            }
        }

        /// <summary>
        /// 质控组参数范围列表
        /// </summary>
        private List<ConsistencyGroupInControlParamRange> groupInControlParams  =new List<ConsistencyGroupInControlParamRange>();

        /// <summary>
        /// 质控组参数范围
        /// </summary>
        public List<ConsistencyGroupInControlParamRange> GroupInControlParams {
            get {
                lock(SyncObj){
                    List<ConsistencyGroupInControlParamRange> cloneParams = new List<ConsistencyGroupInControlParamRange>();
                    foreach (var param in groupInControlParams){
                        cloneParams.Add((ConsistencyGroupInControlParamRange)param.Clone());
                    }
                    return cloneParams;
                }
            }
            internal set {
                lock(SyncObj){
                    groupInControlParams = value;
                }
            }
        }

        /// <summary>
        /// 质控组已收集的质控原始记录列表
        /// </summary>
        private List<ConsistencyGroupRelatedSample> groupRelatedSamples = new List<ConsistencyGroupRelatedSample>();

        /// <summary>
        /// 质控组已收集的质控原始记录构建的分组数据集
        /// </summary>
        public List<ConsistencyGroupRelatedSample> GroupRelatedSamples {
            get {
                // Entries come back in the stored order, which the add and update methods keep
                // sorted by SampleCreateTime; each entry is a clone.
                lock(SyncObj){
                    List<ConsistencyGroupRelatedSample> cloneGroupRelatedSamples 
                        = new List<ConsistencyGroupRelatedSample>();
                    foreach (var sample in groupRelatedSamples){
                        cloneGroupRelatedSamples.Add((ConsistencyGroupRelatedSample)sample.Clone());
                    }
                    return cloneGroupRelatedSamples;
                }
            }
            internal set {
                lock(SyncObj){
                    groupRelatedSamples = value;
                }
            }
        }

        private string version = string.Empty;
        
        /// <summary>
        /// 质控组信息的版本信息
        /// </summary>
        public string Version
        {
            get { return version; }
        }

        /// <summary>
        /// 质控组构造方法
        /// </summary>
        /// <param name="srcId"></param>
        public ConsistencyGroup(string srcId) : base(srcId) {
            if (string.IsNullOrEmpty(srcId)){
                throw new ArgumentNullException("srcId");
            }
        }

        /// <summary>
        /// 修改质控组里的质控品列表
        /// </summary>
        /// <param name="ivdInfos">质控组的质控品列表</param>
        /// <returns>成功返回true;失败返回false</returns>
        public bool UpdateIvdInfos(List<ConsistencyGroupIVDInfo> ivdInfos) {
            if (ivdInfos == null){
                throw new ArgumentNullException("ivdInfos");
            }
            // Clears first, then refills with clones of every input item, so the call fully
            // replaces the list rather than merging; an empty input leaves the group with no
            // controls. Returns true whenever no exception is thrown.
            lock(SyncObj){
                groupIvdInfos.Clear();
                foreach (var ivdInfo in ivdInfos){
                    groupIvdInfos.Add((ConsistencyGroupIVDInfo)ivdInfo.Clone());
                }
            }
            
            return true;
        }

        /// <summary>
        /// 更新质控组样本类型列表
        /// </summary>
        /// <param name="sampleInfos">质控品的样本类型列表</param>
        /// <returns>成功返回true;失败返回false</returns>
        public bool UpdateGroupSampleInfos(List<ConsistencyGroupSampleInfo> sampleInfos) {
            if (sampleInfos == null){
                throw new ArgumentNullException("sampleInfos");
            }
            // Full replacement as in UpdateIvdInfos; neither the caller's list nor its items are
            // kept.
            lock(SyncObj){
                groupSampleInfos.Clear();
                foreach (var sampleInfo in sampleInfos){
                    groupSampleInfos.Add((ConsistencyGroupSampleInfo)sampleInfo.Clone());
                }
            }
            return true;
        }

        /// <summary>
        /// 更新参数范围列表
        /// </summary>
        /// <param name="inControlParams">质控品参数范围列表</param>
        /// <returns>成功返回true;失败返回false</returns>
        public bool UpdateInControlParams(List<ConsistencyGroupInControlParamRange> inControlParams) {
            if (inControlParams==null){
                throw new ArgumentNullException("inControlParams");
            }
            // Full replacement of the parameter ranges, with each range stored as a clone.
            lock(SyncObj){
                groupInControlParams.Clear();
                foreach (var inControlParam in inControlParams){
                    groupInControlParams.Add((ConsistencyGroupInControlParamRange)inControlParam.Clone());
                }
            }
            return true;
        }

        /// <summary>
        /// 更新质控组样本架子列表
        /// </summary>
        /// <param name="rackOrders">质控组样本架子列表</param>
        /// <returns>成功返回true;失败返回false</returns>
        public bool UpdateRackOrders(List<ConsistencyGroupRackOrder> rackOrders) {
            if (rackOrders == null){
                throw new ArgumentNullException("rackOrders");
            }
            // Full replacement of the rack orders, with each order stored as a clone.
            lock(SyncObj){
                groupRackOrders.Clear();
                foreach (var rackOrder in rackOrders){
                    groupRackOrders.Add((ConsistencyGroupRackOrder)rackOrder.Clone());
                }
            }
            return true;
        }

        /// <summary>
        /// 更新质控组中质控样本与质控结果对应关系项
        /// </summary>
        /// <param name="updateRelatedSample">质控样本与质控结果相关的对应关系项</param>
        /// <returns>成功返回true;失败返回false</returns>
        public bool UpdateRelatedSample(ConsistencyGroupRelatedSample updateRelatedSample) {
            if (updateRelatedSample == null){
                throw new ArgumentNullException("updateRelatedSample");
            }
            lock(SyncObj){
                // Matches on SampleIdentifier only; if no stored entry has that identifier,
                // nothing is added and false is returned.
                int index = groupRelatedSamples.FindIndex(p => p.SampleIdentifier == updateRelatedSample.SampleIdentifier);
                if (index < 0){
                    return false;
                }
                // Swaps in a clone of the whole entry, so both its tests and its create time come
                // from the argument.
                groupRelatedSamples[index] =(ConsistencyGroupRelatedSample) updateRelatedSample.Clone();
                // Selection states are recomputed on the stored clone, not on the argument object.
                SetSelectedTest(groupRelatedSamples[index]);
                // The replacement may carry a different SampleCreateTime, so the whole list is
                // re-sorted; OrderBy is stable, so entries with equal times keep their relative
                // order.
                groupRelatedSamples = groupRelatedSamples.OrderBy(p => p.SampleCreateTime).ToList();
            }
            return true;
        }

        /// <summary>
        /// 从质控组中删除一条质控品与检测的质控结果的对应关系项
        /// </summary>
        /// <param name="sampleIdentifier">质控品的信息唯一标识</param>
        /// <returns>成功返回true;失败返回false</returns>
        public bool RemoveRelatedSample(string sampleIdentifier) {
            if (sampleIdentifier == null){
                throw new ArgumentNullException("sampleIdentifier");
            }
            lock(SyncObj){
                // Only the first entry with this identifier is removed. A null identifier was
                // rejected above, but an empty one is accepted and matched like any other.
                int index = groupRelatedSamples.FindIndex(p => p.SampleIdentifier == sampleIdentifier);
                if (index < 0){
                    return false;
                }
                groupRelatedSamples.RemoveAt(index);
            }
            return true;
        }

        /// <summary>
        /// 批量删除质控组中样本对应的质控结果列表
        /// </summary>
        /// <param name="samplesToRemove">质控品信息唯一标识项和与之对应的质控结果列表</param>
        /// <returns>成功返回true;失败返回false</returns>
        public bool RemoveRelatedSamples(List<ConsistencyGroupRelatedSample> samplesToRemove) {
            if (samplesToRemove == null){
                throw new ArgumentNullException("samplesToRemove");
            }
            lock (SyncObj)
            {
                // Each requested identifier is looked up independently. A missing one makes the
                // result false but does not stop the loop, so a false return can still mean some
                // entries were removed. Example: asking for ids a and x when only a is stored
                // removes a and returns false.
                bool success = true;
                foreach (var sample in samplesToRemove)
                {
                    // Only each input item's SampleIdentifier is used. A repeated identifier in
                    // the input removes a second stored entry with that id if one exists, and
                    // otherwise counts as missing.
                    var index = groupRelatedSamples.FindIndex(p => p.SampleIdentifier == sample.SampleIdentifier);
                    if (index < 0)
                    {
                        success = false;
                        continue;
                    }
                    groupRelatedSamples.RemoveAt(index);
                }
                return success;
            }
        }

        /// <summary>
        /// 添加检测的质控结果到指定质控品的对应关系中
        /// </summary>
        /// <param name="sampleIdentifier">质控品的信息唯一标识</param>
        /// <param name="newTest">检测的质控结果信息</param>
        /// <returns>成功返回true;失败返回false</returns>
        public bool AddTestToRelatedSample(string sampleIdentifier, ConsistencyTestSummary newTest) {
            if (string.IsNullOrEmpty(sampleIdentifier)){
                throw new ArgumentNullException("sampleIdentifier");
            }
            if (newTest == null){
                throw new ArgumentNullException("newTest");
            }
            int index;
            bool isTestExist;
            lock(SyncObj){
                index = groupRelatedSamples.FindIndex(p => p.SampleIdentifier == sampleIdentifier);
                if (index < 0){
                    return false;
                }
                // A test whose TestIdentifier is already present is neither replaced nor
                // duplicated; the call returns false and leaves the sample as it was.
                isTestExist = groupRelatedSamples[index].RelatedTestSummarys.Exists(p => p.TestIdentifier == newTest.TestIdentifier);
                if (isTestExist)
                {
                    return false;
                }
                groupRelatedSamples[index].RelatedTestSummarys.Add((ConsistencyTestSummary)newTest.Clone());
                // Re-sorted by AnalyseTime after appending, so a test analysed earlier than
                // existing ones lands in its time position rather than at the end.
                groupRelatedSamples[index].RelatedTestSummarys =
                    groupRelatedSamples[index].RelatedTestSummarys.OrderBy(p => p.AnalyseTime).ToList();
                //添加重新设置分选信息
                SetSelectedTest(groupRelatedSamples[index]);
            }
            return true;
        }

        /// <summary>
        /// 增加和更新质控与质控品的对应关系
        /// </summary>
        /// <param name="sampleIdentifier">质控品信息唯一标志</param>
        /// <param name="createTime">创建时间</param>
        /// <param name="newTests">检测的质控结果列表</param>
        /// <param name="sample">如果是作用于已有的质控品 返回该质控品的最新关系对象</param>
        /// <returns>增加或更新操作的类型</returns>
        public GroupRelatedSampleChangedType AddOrUpdateSample(string sampleIdentifier, DateTime createTime
        , List<ConsistencyTestSummary> newTests,out ConsistencyGroupRelatedSample sample) {
            if (string.IsNullOrEmpty(sampleIdentifier)){
                throw new ArgumentNullException("sampleIdentifier");
            }
            if (newTests == null){
                throw new ArgumentNullException("newTests");
            }
            // Both branches below assign sample, so it is null afterwards only when an argument
            // check throws.
            sample = null;
            lock(SyncObj){
                var type = GroupRelatedSampleChangedType.None;
                int index = groupRelatedSamples.FindIndex(s => s.SampleIdentifier == sampleIdentifier);
                // SampleUpdated when an entry with this identifier exists, otherwise SampleAdded;
                // this method never returns None.
                type = index >= 0 ? GroupRelatedSampleChangedType.SampleUpdated : GroupRelatedSampleChangedType.SampleAdded;
                if (index < 0){
                    // The new entry takes newTests as given, without merging or checking for
                    // repeated TestIdentifiers. The group stores a clone of this object, and this
                    // object itself is handed back through sample.
                    sample = new ConsistencyGroupRelatedSample();
                    sample.SampleIdentifier = sampleIdentifier;
                    sample.SampleCreateTime = createTime;
                    sample.RelatedTestSummarys = newTests;
                    SetSelectedTest(sample);
                    groupRelatedSamples.Add((ConsistencyGroupRelatedSample)sample.Clone());

                    // Re-sorting places the new entry by SampleCreateTime, so a sample created
                    // earlier than existing ones is positioned before them.
                    groupRelatedSamples =
                   groupRelatedSamples.OrderBy(p => p.SampleCreateTime).ToList();
                }
                else{
                    // Each test is stored as a clone. A test whose TestIdentifier is already
                    // present replaces that entry instead of being added a second time.
                    var tests = groupRelatedSamples[index].RelatedTestSummarys;
                    foreach (var newTest in newTests){
                        int testIndex = tests.FindIndex(p => p.TestIdentifier == newTest.TestIdentifier);
                        if (testIndex >= 0){
                            tests[testIndex] = (ConsistencyTestSummary)newTest.Clone();
                        }
                        else{
                            tests.Add((ConsistencyTestSummary)newTest.Clone());
                        }
                    }
                    // After merging, tests are ordered by AnalyseTime and selection states are
                    // recomputed before the clone is taken, so the returned sample reflects the
                    // final state.
                    groupRelatedSamples[index].RelatedTestSummarys =
                    groupRelatedSamples[index].RelatedTestSummarys.OrderBy(p => p.AnalyseTime).ToList();
                    //添加重新设置分选信息
                    SetSelectedTest(groupRelatedSamples[index]);
                    // The caller receives a clone of the stored entry, not the entry held in the
                    // group.
                    sample = (ConsistencyGroupRelatedSample)groupRelatedSamples[index].Clone();
                }
                return type; 
            }
        }

        /// <summary>
        /// 修改指定质控品的对应关系中特定的检测的质控结果
        /// </summary>
        /// <param name="sampleIdentifier">质控品的信息唯一标识</param>
        /// <param name="updateTest">检测的质控结果信息</param>
        /// <returns>成功返回true;失败返回false</returns>
        public bool UpdateTestToRelatedSample(string sampleIdentifier, ConsistencyTestSummary updateTest)
        {
            if (string.IsNullOrEmpty(sampleIdentifier))
            {
                throw new ArgumentNullException("sampleIdentifier");
            }
            if (updateTest == null)
            {
                throw new ArgumentNullException("updateTest");
            }
            lock (SyncObj)
            {
                int index = groupRelatedSamples.FindIndex(p => p.SampleIdentifier == sampleIdentifier);
                if (index < 0)
                {
                    return false;
                }
                // Both the sample and the test must already exist; unlike AddOrUpdateSample, this
                // method never adds a test.
                int testIndex = groupRelatedSamples[index].RelatedTestSummarys
                    .FindIndex(p => p.TestIdentifier == updateTest.TestIdentifier);
                if (testIndex < 0)
                {
                    return false;
                }
                groupRelatedSamples[index].RelatedTestSummarys[testIndex]
                    = (ConsistencyTestSummary)updateTest.Clone();
                // The replacement may have a different AnalyseTime, so the list is re-sorted
                // before selection is recomputed.
                groupRelatedSamples[index].RelatedTestSummarys =
                    groupRelatedSamples[index].RelatedTestSummarys.OrderBy(p => p.AnalyseTime).ToList();
                SetSelectedTest(groupRelatedSamples[index]);
            }
            return true;
        }

        /// <summary>
        /// 从指定质控品的对应关系中删除特定的检测的质控结果
        /// </summary>
        /// <param name="sampleIdentifier">质控品的信息唯一标识</param>
        /// <param name="testIdentifier">检测的质控结果的唯一标识</param>
        /// <returns>成功返回true;失败返回false</returns>
        public bool RemoveTestFromSample(string sampleIdentifier, string testIdentifier)
        {
            if (string.IsNullOrEmpty(sampleIdentifier))
            {
                throw new ArgumentNullException("sampleIdentifier");
            }
            if (string.IsNullOrEmpty(testIdentifier))
            {
                throw new ArgumentNullException("testIdentifier");
            }
            lock (SyncObj)
            {
                int index = groupRelatedSamples.FindIndex(p=>p.SampleIdentifier==sampleIdentifier);
                if (index<0){
                    return false;
                }
                int testIndex = groupRelatedSamples[index].RelatedTestSummarys.FindIndex(p => p.TestIdentifier == testIdentifier);
                if (testIndex<0){
                    return false;
                }
                // Removal keeps the time order, so only the selection needs recomputing. If no
                // ManualSelected test remains for the removed test's instrument, that instrument's
                // latest remaining test becomes ManualSelected.
                groupRelatedSamples[index].RelatedTestSummarys.RemoveAt(testIndex);
                SetSelectedTest(groupRelatedSamples[index]);
            }
            return true;
        }

        /// <summary>
        /// 获取以质控组中质控相关的质控数据条数
        /// </summary>
        /// <returns>质控数据记录条数</returns>
        public int GetRelatedSamplesCount() {
            int count = 0;
            lock(SyncObj){
                // The internal setter can store null, which this check turns into a count of zero.
                if (groupRelatedSamples != null){
                    count = groupRelatedSamples.Count;
                }
            }
            return count;
        }

        /// <summary>
        /// 获取与该质控对象相关的数据集
        /// </summary>
        /// <param name="startDate">起始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <returns>与该质控组相关的数据记录组</returns>
        public List<ConsistencyGroupRelatedSample> GetGroupRelatedSamples(DateTime startDate, DateTime endDate) {
            // Compares full timestamps, so a start that is later than the end on the same day also
            // yields an empty list.
            if (startDate > endDate){
                return new List<ConsistencyGroupRelatedSample>();
            }
            // The range is widened to whole days: start is midnight of startDate, and end is the
            // following midnight after endDate, exclusive. Example: startDate on day 3 at 15:00
            // and endDate on day 5 at 08:00 select samples from day 3 00:00 up to but not
            // including day 6 00:00. An endDate on the last representable day makes AddDays throw
            // ArgumentOutOfRangeException.
            DateTime start = startDate.Date;
            DateTime end = endDate.AddDays(1).Date;
            List<ConsistencyGroupRelatedSample> relatedSamples = null;
            lock(SyncObj){
                List<ConsistencyGroupRelatedSample> samples = groupRelatedSamples
                .FindAll(p => p.SampleCreateTime >= start && p.SampleCreateTime < end);
                relatedSamples = samples.Select(s => (ConsistencyGroupRelatedSample) s.Clone()).ToList();
            }
            // Sorted again on the clones outside the lock, so the result is in SampleCreateTime
            // order even if the stored list was set unsorted through the internal setter.
            return relatedSamples.OrderBy(p => p.SampleCreateTime).ToList();
        }

        /// <summary>
        /// 获取指定的质控品信息唯一标识项和与之对应的质控结果列表
        /// </summary>
        /// <param name="sampleIds">质控品信息唯一标识列表</param>
        /// <returns>质控品信息唯一标识对象列表</returns>
        public List<ConsistencyGroupRelatedSample> GetGroupRelatedSamples(List<string> sampleIds) {
            // A null or empty id list gives an empty list rather than an exception.
            if (sampleIds==null||sampleIds.Count<=0){
                return new List<ConsistencyGroupRelatedSample>();
            }
            List<ConsistencyGroupRelatedSample> relatedSamples = null;
            lock(SyncObj){
                // Results follow the stored list order, not the order of sampleIds. Ids with no
                // match are skipped silently, and repeated ids do not repeat results.
                List<ConsistencyGroupRelatedSample> samples = groupRelatedSamples.FindAll(p => sampleIds.Contains(p.SampleIdentifier));
                relatedSamples = samples.Select(s => (ConsistencyGroupRelatedSample)s.Clone()).ToList();
            }
            return relatedSamples;
        }

        /// <summary>
        /// 获取质控组中已收集的质控原始记录构建的分组数据集中的特定样本的数据集
        /// </summary>
        /// <param name="sampleIdentifier">质控品信息唯一标识 用于定位质控组中已收集的质控原始记录构建的分组数据集中的特定记录</param>
        /// <returns>记录构建的分组数据集中的特定记录</returns>
        public ConsistencyGroupRelatedSample GetGroupRelatedSample(string sampleIdentifier) {
            // Unlike the mutating methods, a null or empty identifier returns null instead of
            // throwing; null is also returned when no entry matches.
            if (string.IsNullOrEmpty(sampleIdentifier)){
                return null;
            }
            ConsistencyGroupRelatedSample sample = null;
            lock(SyncObj){
                // Takes the first entry with this identifier and clones it while still holding the
                // lock.
                var cRelatedSample = groupRelatedSamples.FirstOrDefault(p => p.SampleIdentifier == sampleIdentifier);
                sample = cRelatedSample == null ? null : (ConsistencyGroupRelatedSample) cRelatedSample.Clone();
            }
            return sample;
        }

        /// <summary>
        /// 设置选中检测结果
        /// </summary>
        /// <param name="sample">相关的质控记录结果</param>
        private void SetSelectedTest(ConsistencyGroupRelatedSample sample)
        {
            if (sample == null)
            {
                return;
            }
            // serialNos is a deferred query over the list held before the re-sort below. The loop
            // reads that earlier list, which is not itself modified, and visits an instrument once
            // per test it has; an empty test list leaves nothing to visit.
            var serialNos = sample.RelatedTestSummarys.Select(t => t.InstrumentSerialNo);
            sample.RelatedTestSummarys = sample.RelatedTestSummarys.OrderBy(p => p.AnalyseTime).ToList();
            foreach (var serialNo in serialNos)
            {
                // An instrument that already has a ManualSelected test is left untouched.
                // Otherwise all its tests become SystemSelected, and its latest test by
                // AnalyseTime becomes ManualSelected. Example: tests B(S1, t5), C(S2, t7) and
                // A(S1, t10) with no manual selection end with A and C ManualSelected and B
                // SystemSelected; the second visit to S1 then finds A and skips.
                if (!sample.RelatedTestSummarys.FindAll(s => s.InstrumentSerialNo == serialNo).
                    Exists(t => t.SelectedState == TestSeclectState.ManualSelected))
                {
                    sample.RelatedTestSummarys.FindAll(s => s.InstrumentSerialNo == serialNo).
                        ForEach(t => t.SelectedState = TestSeclectState.SystemSelected);
                    // The re-sorted list holds the same test objects as the list serialNo came
                    // from, so a match for serialNo is always found here.
                    int index = sample.RelatedTestSummarys.FindLastIndex(t => t.InstrumentSerialNo == serialNo);
                    sample.RelatedTestSummarys[index].SelectedState = TestSeclectState.ManualSelected;
                }
            }
        }

        /// <summary>
        /// Returns the instance itself, so every lock in this class is taken on the
        /// ConsistencyGroup object, and any outside code that locks the same instance shares that
        /// lock.
        /// </summary>
        public object SyncObj
        {
            get { return this; }
        }
    }
}
