/*
 * Keeps one count channel's quality-control data: its time-ordered QC points, reference limits,
 * predefined values, control limits, monthly limits and the most recent out-of-control
 * conclusions. Tests enter through AddTest, which fills or creates the single incomplete point and
 * re-sorts the points by time; the date-based selectors then work on the non-incomplete points
 * grouped by calendar day. Most members lock the owner batch's SyncObj, so Owner must be set
 * before they are used, while the reference-limit and predefined-value members lock the channel
 * instance. Lists of limits and conclusions go in and out as Clone() results, and several readers
 * convert them to the unit currently chosen for each parameter.
 */
namespace Quavito.Hematology.CoreDomains
{
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.Logger;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    
    /// <summary>
    /// A channel of a QC batch, keyed by the string identifier passed to EntityObject; it holds the
    /// points and the per-parameter limits used to judge them.
    /// </summary>
    internal class QCChannel : EntityObject<string>, IQCChannel
    {
        public QCChannel(string srcIdentifier) : base(srcIdentifier)
        {
        }

        /// <summary>
        /// Batch this channel belongs to; it supplies SyncObj.
        /// </summary>
        private QCBatchBase owner;
        private CountChannelType type;
        private QCChannelState state;
        /// <summary>
        /// Reference values and limits per parameter, matched by ParamName; the readers below
        /// return clones and may convert units.
        /// </summary>
        private List<QCParamRefLimit> refLimits = new List<QCParamRefLimit>();
        /// <summary>
        /// Predefined mean and SD per parameter, matched by Name; GetPredefineRefLimits scales the
        /// SD by a multiple.
        /// </summary>
        private List<QCParamVariableRange> predefineValues = new List<QCParamVariableRange>();
        /// <summary>
        /// Kept in ascending Time order by AddTest; the date grouping and the first/last selectors
        /// depend on that order.
        /// </summary>
        private List<QCPoint> points = new List<QCPoint>();
        private List<QCParamVariableRange> limits = new List<QCParamVariableRange>();
        /// <summary>
        /// At most one entry per Name and Condition pair, kept so by
        /// SetRecentParamOutOfControlConclusion.
        /// </summary>
        private List<QCParamOutOfControlConclusion> recentOutOfControlConclusion = new List<QCParamOutOfControlConclusion>();
        /// <summary>
        /// Monthly mean requirements, only stored and read back, with one entry per Name after
        /// SetMonthlyParamLimit.
        /// </summary>
        private List<QCParamVariableRange> monthlyLimits = new List<QCParamVariableRange>();

        /// <summary>
        /// Delegates to the owner, so any member that locks SyncObj throws a NullReferenceException
        /// while owner is null.
        /// </summary>
        internal object SyncObj { get { return this.owner.SyncObj; } }

        internal QCBatchBase OwnerInternal { get { return this.owner; } }
               
        internal List<QCParamRefLimit> RefLimitsInternal { get { return this.refLimits; } }

        internal List<QCPoint> PointsInternal { get { return this.points; } }      

        /// <summary>
        /// The setter casts to QCBatchBase, so an IQCBatchBase of another class throws
        /// InvalidCastException.
        /// </summary>
        public IQCBatchBase Owner { get { return this.owner; } set { this.owner = (QCBatchBase) value; } }

        public CountChannelType Type
        {
            get { lock (this.SyncObj) { return this.type; } }
            set { lock (this.SyncObj) { this.type = value; } }
        }

        public QCChannelState State
        {
            get { lock (this.SyncObj) { return this.state; } }
            set { lock (this.SyncObj) { this.state = value; } }
        }


        /// <summary>
        /// Both directions copy element by element, so callers never hold the stored
        /// QCParamRefLimit objects; a null value throws from Select.
        /// </summary>
        public List<QCParamRefLimit> RefLimits
        {
            get { lock (this) { return this.refLimits.Select(rl => (QCParamRefLimit) rl.Clone()).ToList(); } }
            set { lock (this) { this.refLimits = value.Select(rl => (QCParamRefLimit) rl.Clone()).ToList(); } }
        }

        /// <summary>
        /// 获取当前单位下的参考值
        /// </summary>
        public List<QCParamRefLimit> RefLimitsInCurrentUnit
        {
            get
            {
                // Locks the channel instance, not SyncObj, as do the other reference-limit and
                // predefined-value members.
                lock (this)
                {
                    Dictionary<string, string> curUnitDict = UnitContext.Instance.CurrentParamUnit;
                    List<QCParamRefLimit> ret = refLimits.Select(rl => (QCParamRefLimit)rl.Clone()).ToList();
                    // Converts the clones only, so the stored limits keep their original unit; the
                    // target unit is looked up by ParamName in the current unit dictionary.
                    ret.ForEach(rl => UnitConvertor.ConvertUnit(rl, UnitContext.GetParamUnit(curUnitDict, rl.ParamName)));

                    return ret;
                }
            }
        }

        public List<QCParamVariableRange> PredefineValues
        {
            get { lock (this) { return this.predefineValues.Select(v => (QCParamVariableRange) v.Clone()).ToList(); } }
            set { lock (this) { this.predefineValues = value.Select(v => (QCParamVariableRange) v.Clone()).ToList(); } }
        }

        /// <summary>
        /// 获取当前单位下的预设值
        /// </summary>
        public List<QCParamVariableRange> PredefineValuesInCurrentUnit
        {
            get
            {
                lock (this)
                {
                    Dictionary<string, string> curUnitDict = UnitContext.Instance.CurrentParamUnit;
                    List<QCParamVariableRange> ret = predefineValues.Select(v => (QCParamVariableRange)v.Clone()).ToList();
                    // Same pattern as RefLimitsInCurrentUnit, but the unit is looked up by the
                    // range's Name.
                    ret.ForEach(rl => UnitConvertor.ConvertUnit(rl, UnitContext.GetParamUnit(curUnitDict, rl.Name)));

                    return ret;
                }
            }
        }

        /// <summary>
        /// 获取该通道下所有含参考值参数的参考值
        /// </summary>
        public List<QCParamRefLimit> NonEmptyRefLimits
        {
            get
            {
                // Goes through RefLimits, so the filtered result already holds clones.
                List<QCParamRefLimit> refLimits = this.RefLimits;

                return refLimits.Where(rl => rl.HasRefLimit).ToList();
            }
        }

        public List<QCParamRefLimit> NonEmptyRefLimitsInCurrentUnit
        {
            get
            {
                List<QCParamRefLimit> refLimits = this.RefLimitsInCurrentUnit;

                return refLimits.Where(rl => rl.HasRefLimit).ToList();
            }
        }

        /// <summary>
        /// Unlike the limit lists, points are not cloned: the getter returns a new list holding the
        /// same QCPoint objects, and the setter throws InvalidCastException for any IQCPoint that
        /// is not a QCPoint.
        /// </summary>
        public List<IQCPoint> Points { get { lock (this.SyncObj) { return this.points.Cast<IQCPoint>().ToList(); } } set { lock (this.SyncObj) { this.points = value.Cast<QCPoint>().ToList(); } } }

        public List<QCParamVariableRange> Limits
        {
            get { lock (this.SyncObj) { return this.limits.Select(l => (QCParamVariableRange) l.Clone()).ToList(); } }
            set { lock (this.SyncObj) { this.limits = value.Select(l => (QCParamVariableRange) l.Clone()).ToList(); } }
        }

        public List<QCParamOutOfControlConclusion> RecentOutOfControlConclusions
        {
            get { lock (SyncObj) { return this.recentOutOfControlConclusion.Select(c => (QCParamOutOfControlConclusion)c.Clone()).ToList(); } }
            set { lock (SyncObj) { this.recentOutOfControlConclusion = value.Select(c => (QCParamOutOfControlConclusion)c.Clone()).ToList(); } }
        }

        public List<QCParamVariableRange> MonthlyLimits
        {
            get { lock (this.SyncObj) { return this.monthlyLimits.Select(l => (QCParamVariableRange)l.Clone()).ToList(); } }
            set { lock (this.SyncObj) { this.monthlyLimits = value.Select(l => (QCParamVariableRange)l.Clone()).ToList(); } }
        }

        public List<QCParamVariableRange> MonthlyLimitsInCurrentUnit
        {
            get
            {
                lock (this.SyncObj)
                {
                    Dictionary<string, string> curUnitDict = UnitContext.Instance.CurrentParamUnit;
                    List<QCParamVariableRange> ret = monthlyLimits.Select(l => (QCParamVariableRange)l.Clone()).ToList();
                    // Clones are converted one by one to the current unit of their parameter,
                    // leaving monthlyLimits untouched.
                    ret.ForEach((r) => UnitConvertor.ConvertUnit(r, UnitContext.GetParamUnit(curUnitDict, r.Name)));

                    return ret;
                }
            }
        }

        /// <summary>
        /// 删除点，从相应的通道中移除相应的点，并调整上一个点的换瓶信息
        /// </summary>
        /// <param name="pt">质控点</param>
        /// <returns>成功为真相，失败为假</returns>
        internal bool RemovePoint(QCPoint pt)
        {
            lock (this.SyncObj)
            {
                // Must run before Remove, because SetPreviousNewBottle finds the previous point by
                // pt's index in the list that still contains it.
                this.SetPreviousNewBottle(pt);
                // Returns false when pt is not in the list; in that case SetPreviousNewBottle has
                // found no index and changed nothing.
                return this.points.Remove(pt);
            }
        }

        internal void RemoveAllPoints()
        {
            lock (this.SyncObj)
            {
                this.points.Clear();
            }
        }

        internal void DeleteAllPreValue()
        {
            lock (this.SyncObj)
            {
                // Replaces the list with an empty one, so lists handed out earlier by the getters
                // are not affected.
                this.predefineValues = new List<QCParamVariableRange>();
            }
        }

        /// <summary>
        /// Marks, on the caller's own objects, which reference values or limits differ from the
        /// stored ones; it does not store newRefLimits and returns true whenever it does not throw.
        /// </summary>
        public bool CorrectRefLimits(IList<QCParamRefLimit> newRefLimits)
        {
            lock (this)
            {
                if (newRefLimits == null)
                {
                    throw new ArgumentNullException("newRefLimits");
                }

                // Status is only updated once the channel has at least one non-incomplete point;
                // with none, the new limits are left as given.
                if (this.SelectPoints().Count > 0)
                {
                    // A cloned list, so the unit conversion below changes only these copies.
                    List<QCParamRefLimit> oldRefLimits = this.RefLimits;
                    for (int i = 0; i < newRefLimits.Count; i++)
                    {
                        QCParamRefLimit newRefLimit = newRefLimits[i];

                        // Parameters without a stored counterpart keep whatever status the caller
                        // set.
                        QCParamRefLimit oldRefLimit = oldRefLimits.FirstOrDefault(p => p.ParamName == newRefLimit.ParamName);
                        if (oldRefLimit != null)
                        {
                            // Brings the old values into the new limit's unit so the comparisons
                            // below are made in the same unit.
                            UnitConvertor.ConvertUnit(oldRefLimit, newRefLimit.Unit);

                            // Modified is sticky: once the old reference was Modified, the new one
                            // stays Modified even when the values are equal again; for example,
                            // old 5.0 and new 5.1 marks it Modified.
                            if (oldRefLimit.RefStatus == QCParamRefLimitStatus.Modified || newRefLimit.RefValue.Value != oldRefLimit.RefValue.Value)
                            {
                                newRefLimit.RefStatus = QCParamRefLimitStatus.Modified;
                            }

                            if (oldRefLimit.LimitStatus == QCParamRefLimitStatus.Modified || newRefLimit.Limit.Value != oldRefLimit.Limit.Value)
                            {
                                newRefLimit.LimitStatus = QCParamRefLimitStatus.Modified;
                            }
                        }
                    }
                }
                return true;
            }

        }

        /// <summary>
        /// 获取指定倍率下的当前通道预设值（反应值）
        /// </summary>
        /// <param name="limitMagnify">倍率</param>
        /// <returns>参数预设值
        /// <remarks>按照当前单位返回对应单位下的预设值</remarks></returns>
        public List<QCParamVariableRange> GetPredefineRefLimits(QCLimitMagnify limitMagnify)
        {
            lock (this)
            {
                // For example, with a multiple of 3 a range with SD 0.2 is returned with SD 0.6
                // and the same Mean.
                int multiple = limitMagnify.GetMultiple();

                List<QCParamVariableRange> ret = new List<QCParamVariableRange>();

                Dictionary<string, string> curUnitDict = UnitContext.Instance.CurrentParamUnit;

                foreach (QCParamVariableRange vrng in this.predefineValues)
                {
                    // Ranges without a variable range are left out of the result, so it may be
                    // shorter than predefineValues.
                    if (vrng.HasVariableRange)
                    {
                        // Builds a new range, so the stored predefined value keeps its original SD
                        // and unit.
                        QCParamVariableRange newVrng = new QCParamVariableRange(vrng.Name, vrng.Mean, multiple * vrng.SD.Value, vrng.Unit);
                        UnitConvertor.ConvertUnit(newVrng, UnitContext.GetParamUnit(curUnitDict, newVrng.Name));

                        ret.Add(newVrng);
                    }
                }

                return ret;
            }
        }

        public IQCPoint FindPoint(string pointIdentifier)
        {
            // Null and empty identifiers both throw before the lock is taken.
            if (string.IsNullOrEmpty(pointIdentifier))
            {
                throw new ArgumentNullException("pointIdentifier");
            }            

            lock (this.SyncObj)
            {
                // Searches every point, incomplete ones included; returns null when no identifier
                // matches.
                return this.points.FirstOrDefault(p => p.Identifier == pointIdentifier);
            }
        }

        /// <summary>
        /// 过滤掉未完成的点
        /// </summary>
        /// <returns></returns>
        public List<IQCPoint> SelectPoints()
        {
            lock (this.SyncObj)
            {
                // Drops only the InComplete state; the order of points, by time, is kept.
                return this.points.Where(pt => pt.State != QCPointState.InComplete).Cast<IQCPoint>().ToList();
            }
        }

        /// <summary>
        /// Splits the non-incomplete points into runs that share a calendar date, comparing each
        /// point with the first point of the latest run; because points are time-sorted, each run
        /// is one day, for example Mon 09:00, Mon 15:00, Tue 08:00 gives [[Mon 09:00, Mon 15:00],
        /// [Tue 08:00]].
        /// </summary>
        public List<IList<IQCPoint>> SelectPointsGroupByDate()
        {
            lock (this.SyncObj)
            {
                List<IList<IQCPoint>> listWrapper = new List<IList<IQCPoint>>();

                foreach (var point in this.points)
                {
                    if (point.State != QCPointState.InComplete)
                    {
                        var groupCount = listWrapper.Count;
                        var lastPoint = groupCount > 0 ? listWrapper[groupCount-1][0] : null;

                        // With no group yet, lastPoint?.Time.Date is null and the comparison is
                        // false, so the first point always starts a new group.
                        var sameDay = lastPoint?.Time.Date == point.Time.Date;

                        if (sameDay)
                        {
                            listWrapper[groupCount-1].Add(point);
                        }
                        else
                        {
                            var dayGroup = new List<IQCPoint>();
                            dayGroup.Add(point);
                            listWrapper.Add(dayGroup);
                        }
                    }
                }

                return listWrapper;
            }
        }

        /// <summary>
        /// 添加试验
        /// </summary>
        /// <param name="result">试验对象</param>
        /// <returns>新添加的质控点</returns>
        /// <remarks>如果目前状态不允许添加试验对象，或者重复试验（时间戳），则返回null</remarks>
        public IQCTest AddTest(QCTestResult result)
        {
            // Declared outside the lock so the finally block can log the values reached before any
            // early return.
            QCChannelState state = QCChannelState.NoControl;
            bool alreadyHasTest = false;
            QCTest test = null;
            bool isSuccess = false;

            try
            {
                lock (this.SyncObj)
                {
                    // Read under the lock so the activation check and the insertion below see the
                    // same state.
                    state = this.state;

                    // 如果未激活，则返回空
                    if (state == QCChannelState.NoControl)
                    {
                        return null;
                    }

                    // 如果是重复试验
                    alreadyHasTest = this.points.SelectMany(p => p.TestsInternal).Any(t => t.TestTime == result.TestTime);
                    if (alreadyHasTest)
                    {
                        return null;
                    }

                    // 获取QCPoint,如果没有，则创建
                    QCPoint qcPoint = this.points.FirstOrDefault(p => p.State == QCPointState.InComplete);
                    if (qcPoint == null)
                    {
                        // The new point takes the test's time, which places it correctly when the
                        // list is sorted below.
                        qcPoint = CreatePoint(this, result.TestTime);
                        this.points.Add(qcPoint);
                    }

                    test = qcPoint.AddTest(result);

                    // 按照时间重新排序
                    this.points.Sort(CompareQCPointTime);
                }// end lock (this.SyncObj)

                // return
                isSuccess = test != null;
                return test;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("QCChannel.AddTest:fail, result is {0}, currentState is {1}, alreadyHasTest is {2}, test is {3}, isSuccess is {4}.", result, state, alreadyHasTest, test, isSuccess);

                }
            }
        }

        /// <summary>
        /// 获取参数对应的质控限值
        /// </summary>
        /// <param name="paramName">参数名字</param>
        /// <returns>参数质控限值，如果没有找到，则返回null</returns>
        /// <remarks>按照当前单位返回对应单位的质控限值</remarks>
        public QCParamVariableRange GetParamLimit(string paramName)
        {
            // Null and empty names throw; an unknown name reaches the lookup and yields no stored
            // limit.
            if (string.IsNullOrEmpty(paramName))
            {
                throw new ArgumentNullException("paramName");
            }

            lock (this.SyncObj)
            {
                QCParamVariableRange ret = this.limits.FirstOrDefault(temp => temp.Name == paramName);
                // The clone is converted, never the stored limit, so repeated calls do not convert
                // the same value twice.
                ret = ret == null ? null : (QCParamVariableRange)ret.Clone();
                UnitConvertor.ConvertUnit(ret, UnitContext.GetParamUnit(UnitContext.Instance.CurrentParamUnit, paramName));
                return ret;
            }
        }
        public void SetParamLimit(QCParamVariableRange limit)
        {
            if (limit == null)
            {
                throw new ArgumentNullException("limit");
            }

            lock (this.SyncObj)
            {
                // Removing by Name before adding keeps one limit per parameter; the stored copy is
                // a clone, so later changes to limit do not leak in.
                this.limits.RemoveAll(l => l.Name == limit.Name);

                this.limits.Add((QCParamVariableRange)limit.Clone());
            }
        }

        public QCParamOutOfControlConclusion GetRecentParamOutOfControlConclusion(string paramName, QCPointSelectCondition condition)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                throw new ArgumentNullException("paramName");
            }

            lock (this.SyncObj)
            {
                // Conclusions are keyed by both parameter name and select condition, so one
                // parameter can hold one conclusion per condition.
                var ret = recentOutOfControlConclusion.FirstOrDefault((c) => c.Name == paramName && c.Condition == condition);
                return ret == null ? null : (QCParamOutOfControlConclusion)ret.Clone();
            }
        }

        public void SetRecentParamOutOfControlConclusion(QCParamOutOfControlConclusion conclusion)
        {
            if (conclusion == null)
            {
                throw new ArgumentNullException(nameof(conclusion));
            }

            lock (SyncObj)
            {
                // Replaces any conclusion with the same Name and Condition, keeping that pair
                // unique.
                this.recentOutOfControlConclusion.RemoveAll((c) => c.Name == conclusion.Name && c.Condition == conclusion.Condition);

                this.recentOutOfControlConclusion.Add((QCParamOutOfControlConclusion)conclusion.Clone());
            }
        }

        #region 月度均值的质控要求，只做存储用途，不做计算
        /// <summary>
        /// 当月均值的质控要求，只做存储用途，不做计算
        /// </summary>
        /// <param name="limit"></param>
        public void SetMonthlyParamLimit(QCParamVariableRange limit)
        {
            // Null throws; otherwise any monthly limit with the same Name is replaced by a clone
            // of limit.
            if (limit == null)
            {
                throw new ArgumentNullException("limit");
            }

            lock (this.SyncObj)
            {
                this.monthlyLimits.RemoveAll(l => l.Name == limit.Name);

                this.monthlyLimits.Add((QCParamVariableRange)limit.Clone());
            }
        }

        /// <summary>
        /// 获取当月均值的质控要求，只做存储用途，不做计算
        /// </summary>
        /// <param name="paramName"></param>
        /// <returns></returns>
        public QCParamVariableRange GetMonthlyParamLimit(string paramName)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                throw new ArgumentNullException("paramName");
            }

            lock (this.SyncObj)
            {
                // Looks up by Name and converts a clone to the current unit, as GetParamLimit does
                // for the ordinary limits.
                QCParamVariableRange ret = this.monthlyLimits.FirstOrDefault(temp => temp.Name == paramName);
                ret = ret == null ? null : (QCParamVariableRange)ret.Clone();
                UnitConvertor.ConvertUnit(ret, UnitContext.GetParamUnit(UnitContext.Instance.CurrentParamUnit, paramName));
                return ret;
            }
        }

        #endregion

        /// <summary>
        /// When a removed point opened a new bottle, passes that mark to the non-incomplete point
        /// before it; for example, removing C from [A, B, C] marks B as a new bottle.
        /// </summary>
        private void SetPreviousNewBottle(QCPoint pt)
        {
            if ((pt == null)
                || (!pt.IsNewBottle))
            {
                return;
            }

            List<QCPoint> points = this.points.Where(p => p.State != QCPointState.InComplete).ToList();
            // IndexOf gives -1 when pt is absent, so index is -2 and nothing is marked; a pt at
            // position 0 has no previous point either.
            int index = points.IndexOf(pt) - 1;
            if (index < 0)
            {
                return;
            }

            points[index].SetNewBottle(true);
        }

        /// <summary>
        /// Returns -1, 0 or 1 for earlier, equal or later, the ordering that List.Sort expects.
        /// </summary>
        private static int CompareTime(DateTime tx, DateTime ty)
        {
            if (tx < ty)
            {
                return -1;
            }
            else if (tx == ty)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        private static int CompareQCPointTime(QCPoint x, QCPoint y)
        {
            return QCChannel.CompareTime(x.Time, y.Time);
        }

        /// <summary>
        /// Every new point gets a fresh GUID identifier and a new revision and starts InComplete,
        /// which lets AddTest find it as the collecting point.
        /// </summary>
        private static QCPoint CreatePoint(QCChannel channel, DateTime time)
        {
            return new QCPoint(GuidCreator.NewGuid().ToString(), QCPoint.GenerateRevision(), channel)
                            {
                                State = QCPointState.InComplete,
                                Time = time
                            };
        }

        /// <summary>
        /// 选择最后一个点
        /// </summary>
        /// <param name="isManualSelectPrior"></param>
        /// <remarks>
        /// 逻辑说明：
        /// 先节点hd等点（日常性手工选定的点）都会存储PointForQCState.ManualSelectedByDay属性;
        /// 所有在选择最后一个点时候，①先判断该点为hd等点；
        /// ②判断该点是否在最后一点的时间后。
        /// ①、②都满足的情况下则判断为日常性手工选定的点，否则将最后一个点都在做处理；
        /// </remarks>
        /// <returns></returns>
        public IQCPoint SelectLastPoint(bool isManualSelectPrior)
        {
            // Picks the latest Complete point, or, when isManualSelectPrior is true, the latest
            // Complete point flagged ManualSelectedByDay whose date is not earlier than that
            // point's date.
            lock (this.SyncObj)
            {
                Func<IQCPoint, IQCPoint, bool> dateGreaterOrEqual = (p1, p2) =>
                    p1 != null && p2!=null && p1.Time.Date >= p2.Time.Date;

                //找到最后一个点（按时间排序的话，就是最后一个点）
                IQCPoint lastPoint = this.points.LastOrDefault(pt => pt.State == QCPointState.Complete);

                // For example, with the last point at Tue 16:00 and a flagged point at Tue 10:00
                // the flagged point is returned; a point flagged on Monday is ignored and Tue
                // 16:00 is returned.
                IQCPoint dailyPoint = !isManualSelectPrior ? null :
                    this.points.LastOrDefault(p => p.State == QCPointState.Complete && dateGreaterOrEqual(p, lastPoint) && IsPointForDailyQC(p));

                //如果手工选定质控点为空，则返回最后一个点
                return dailyPoint ?? lastPoint;
            }
        }

        /// <summary>
        /// Returns null for an empty name or when there are no non-incomplete points; otherwise the
        /// earliest non-incomplete point.
        /// </summary>
        public IQCPoint SelectFirstAyalyzePoint(string paraName)
        {
            if (string.IsNullOrEmpty(paraName))
            {
                return null;
            }

            lock (this.SyncObj)
            {
                // SelectPoints takes SyncObj again; Monitor locks are re-entrant, so this nested
                // lock does not block.
                var points = this.SelectPoints();
                if(points == null || points.Count <=0)
                {
                    return null;
                }

                return points[0];
            }
        }

        public IQCPoint SelectLastAnalyzePoint(string paraName)
        {
            if (string.IsNullOrEmpty(paraName))
            {
                return null;
            }

            lock (this.SyncObj)
            {
                var points = this.SelectPoints();
                if (points == null || points.Count <= 0)
                {
                    return null;
                }

                // The latest non-incomplete point, since points are kept in time order.
                return points[points.Count-1];
            }
        }

        /// <summary>
        /// 根据日期范围，选择有结果的最后一个质控点
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="paramName"></param>
        /// <returns></returns>
        public List<IQCPoint> SelectPointsGroupByDate(DateTime startTime, DateTime endTime, string paramName)
        {
            // Returns at most one point per day group: the latest point in it that CanCalculate
            // the parameter, with days without such a point skipped.
            if (string.IsNullOrEmpty(paramName))
            {
                return new List<IQCPoint>();
            }

            List<IList<IQCPoint>> pointsGroup = this.SelectPointsGroupByDate();

            List<IQCPoint> points = new List<IQCPoint>();
            foreach (IList<IQCPoint> list in pointsGroup)
            {
                // Only the first point of a group is tested against the range, so with startTime
                // Mon 12:00 the group [Mon 09:00, Mon 15:00] is left out entirely.
                if ((list != null) && (list.Count > 0) && (list[0].Time >= startTime) && (list[0].Time <= endTime))
                {
                    int count = list.Count;
                    // Scans backwards so the latest qualifying point of the day is taken.
                    for (int i = count - 1; i >= 0; i--)
                    {
                        if (list[i].CanCalculate(paramName))
                        {
                            points.Add(list[i]);
                            break;
                        }
                    }
                }
            }

            return points;
        }

        /// <summary>
        /// 根据日期范围，选择质控结果的点
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public List<IQCPoint> SelectPointsForQCByDate(DateTime startTime, DateTime endTime)
        {
            // Takes one point per day group in range, with the same first-point range test as
            // above.
            List<IList<IQCPoint>> pointsGroup = this.SelectPointsGroupByDate();

            List<IQCPoint> points = new List<IQCPoint>();
            foreach (IList<IQCPoint> list in pointsGroup)
            {
                if ((list != null) && (list.Count > 0) && (list[0].Time >= startTime) && (list[0].Time <= endTime))
                {
                    // The manually selected point of the day wins; without one the day's last
                    // point is used.
                    IQCPoint point = list.LastOrDefault(IsPointForDailyQC);
                    if (point == null)
                    {
                        point = list[list.Count - 1];
                    }

                    points.Add(point);
                }
            }

            return points;
        }

        /// <summary>
        /// Both bounds are inclusive and incomplete points are never returned.
        /// </summary>
        public List<IQCPoint> SelectPoints(DateTime startTime, DateTime endTime)
        {
            lock (SyncObj)
            {
                List<IQCPoint> points = this.SelectPoints();

                List<IQCPoint> subPoints = new List<IQCPoint>();
                if ((points == null) || (points.Count <= 0))
                {
                    return subPoints;
                }

                foreach (IQCPoint point in points)
                {
                    if ((point.Time >= startTime) && (point.Time <= endTime))
                    {
                        subPoints.Add(point);
                    }
                }

                return subPoints;
            }
        }

        internal bool SetPointForQCByDate(QCPoint point)
        {
            lock (this.SyncObj)
            {
                // Builds midnight of the point's day; endDate is the next midnight.
                DateTime startDate = new DateTime(point.Time.Year, point.Time.Month, point.Time.Day);
                DateTime endDate = startDate.AddDays(1);

                // Bounds are inclusive, so a point stamped exactly at the next midnight is also
                // counted as the same day.
                List<QCPoint> sameDayPoints = this.SelectPoints(startDate, endDate).Cast<QCPoint>().ToList();

                // An incomplete point or one not held by this channel is not in the list, so it is
                // logged and rejected.
                if (!sameDayPoints.Contains(point))
                {
                    TraceLogger.RecordInfo("QCChannel.SetPointForQCByDate:fail, point is {0}, date is {1}, QCPoint counbt is {2}.", point, startDate, sameDayPoints.Count);
                    return false;
                }

                // Other points of that day already carrying the manual flag, which must lose it so
                // that only one point per day stays selected.
                List<QCPoint> otherPoints =
                    sameDayPoints.Where(p => !ReferenceEquals(p, point) && p.PointForQCState.HasFlag(PointForQCState.ManualSelectedByDay)).ToList();

                if (!point.PointForQCState.HasFlag(PointForQCState.ManualSelectedByDay))
                {
                    PointForQCState state = point.PointForQCState | PointForQCState.ManualSelectedByDay;
                    point.UpdatePointForQCState(state);
                }

                if (otherPoints.Count > 0)
                {
                    foreach (QCPoint otherPoint in otherPoints)
                    {
                        // XOR clears the flag here because each of these points was chosen for
                        // having it set.
                        PointForQCState state = otherPoint.PointForQCState ^ PointForQCState.ManualSelectedByDay;
                        otherPoint.UpdatePointForQCState(state);
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// True when the point is flagged ManualSelectedByDay; null gives false.
        /// </summary>
        private static bool IsPointForDailyQC(IQCPoint point)
        {
            return point != null && point.PointForQCState.HasFlag(PointForQCState.ManualSelectedByDay);
        }
    }
}
