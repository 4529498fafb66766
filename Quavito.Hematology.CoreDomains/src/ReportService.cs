/*
 * Coordinates sample ordering and report post-processing through one shared instance. Ordering
 * does not build samples itself: Order, OrderInvalid and PrepareMatchSample raise preparation and
 * ordering events with a lock object from the per-sample-ID cache, and the ordering paths also
 * pass an operation context that carries sample, history, order, tube order and query state from
 * step to step, with nested stopwatches logging slow steps. The other methods convert samples to
 * analyzer results, fill scanning results, compute formula parameters, raise auto-print
 * notifications, resolve reference groups, convert units and audit reports. Settings are swapped
 * whole under a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.ConfigService;
using System.Xml.Serialization;
using System.Reflection;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 报告服务类。
    /// 实现 <see cref="IReportService"/> 及以下部分服务功能：
    /// 1. 订样 <see cref="IReportPreparationService"/>。
    /// 2. Lis 结果前处理 <see cref="ILisReportResultPreparationService"/>。
    /// </summary>
    public class ReportService : IReportService, IReportPreparationService, ILisReportResultPreparationService
    {
        #region 订样类成员

        /// <summary>
        /// Holds the lock objects handed out by GetSampleLock, keyed by sample ID, with
        /// CreateSampleLock supplying a new object when the cache has none for an ID.
        /// addSampleLockCount is already 24 when this initializer runs, because that static field
        /// is declared before the static instance field whose construction runs this initializer;
        /// moved below it, the cache would receive 0.
        /// </summary>
        private IRepsCache addSampleLocks =
            new LruCache(addSampleLockCount, addSampleLockCount);

        #region 订样事件

        #region 结果到达预处理样本事件

        /// <summary>
        /// 结果到达准备样本事件，
        /// 订阅时必须保证注册的是一个读方法。
        /// </summary>
        public event EventHandler<ResultArrivingPrepareEventArgs> PrepareResultArrivingSample;

        #endregion

        #region 预处理正在查询的样本事件

        /// <summary>
        /// 预处理正在查询的样本事件，
        /// 订阅时必须保证注册的是一个读方法。
        /// </summary>
        public event EventHandler<QueryingSamplePrepareEventArgs> PrepareQueryingOrderSample;

        #endregion

        #region 预处理样本历史事件

        /// <summary>
        /// 预处理样本历史事件，
        /// 订阅时必须保证注册的是一个读方法。
        /// </summary>
        public event EventHandler<SampleHistoryPrepareEventArgs> PreparingSampleHistory;

        #endregion

        #region 订样事件

        /// <summary>
        /// 订有效样本事件，
        /// 订阅时必须保证注册的是一个修改方法。
        /// </summary>
        public event EventHandler<SampleOrderEventArgs> OrderingSample;

        #endregion

        #region 重新订样事件

        /// <summary>
        /// 重新订样事件，
        /// 订阅时必须保证注册的是一个修改方法。
        /// </summary>
        public event EventHandler<SampleReorderEventArgs> ReorderingSample;

        #endregion

        #region 订无效样本事件

        /// <summary>
        /// 订无效样本事件，
        /// 订阅时必须保证注册的是一个修改方法。
        /// </summary>
        public event EventHandler<InvalidSampleOrderEventArgs> OrderingInvalidSample;

        #endregion

        #endregion

        #region 订样接口实现

        /// <summary>
        /// The returned object is locked directly by CheckAndProductResultArrivingSample and is
        /// passed into the contexts built by Order and OrderInvalid; the cache decides whether a
        /// repeated ID gets the object it returned before.
        /// </summary>
        public object GetSampleLock(object sampleID)
        {
            return this.addSampleLocks.GetObject(sampleID, CreateSampleLock);
        }

        /// <summary>
        /// Public ordering entry: query and lis are required and throw when null, while analyzer
        /// and tube may be null and are passed on as they are. The work day is derived from
        /// createTime, not from the current time, while the context's query time is the current
        /// time. Each call builds a fresh context and delegates to the internal overload.
        /// </summary>
        public OrderSampleOperationResult Order(DateTime createTime, AnalyzerQuery query, IAnalyzer analyzer,
            ITube tube, ILis lis, bool isMatchRefGroup, IOrderUserState orderUserState)
        {
            if (null == query)
            {
                throw new ArgumentNullException("query");
            }
            if (null == lis)
            {
                throw new ArgumentNullException("lis");
            }

            DateTime now = DateTimeHelper.Now;
            WorkDay workDay = WorkDayHelper.ComputeWorkDay(createTime);
            object sampleLock = this.GetSampleLock(query.SampleID);
            OrderSampleOperationContext context =
                new OrderSampleOperationContext(sampleLock, now, workDay);
            OrderSampleOperationResult res =
                this.Order(context, createTime, query, analyzer, tube, lis, isMatchRefGroup, orderUserState);
            return res;
        }

        /// <summary>
        /// Orders a sample whose ID is judged invalid, only when every argument is present, the
        /// tube is of type Consistent, the query is by sample ID rather than tube position,
        /// SampleDataHelper judges the ID invalid, and the Lis allows both ordering and invalid
        /// queries. Any failed condition returns null without querying the Lis; once all pass, the
        /// Lis is always queried, even when no handler produced a sample, and the result then
        /// carries a null Sample.
        /// </summary>
        public OrderInvalidSampleOperationResult OrderInvalid(AnalyzerQuery query, ITube tube, ILis lis)
        {
            if (null == query || null == tube || null == lis)
            {
                return null;
            }

            if (TubeType.Consistent != tube.TubeType)
            {
                return null;
            }

            if (query.QueryByTubePosition)
            {
                return null;
            }

            bool isSampleInvalid = SampleDataHelper.IsSampleInvalid(query.SampleID);
            if (!isSampleInvalid)
            {
                return null;
            }
            if (!lis.EnableLisOrder)
            {
                return null;
            }
            if (!lis.QueryInvalid)
            {
                return null;
            }

            // Here both the query time and the work day come from the current time, unlike Order
            // where the work day follows createTime.
            DateTime now = DateTimeHelper.Now;
            WorkDay workDay = WorkDayHelper.ComputeWorkDay(now);
            object sampleLock = this.GetSampleLock(query.SampleID);
            OrderInvalidSampleOperationContext context =
                new OrderInvalidSampleOperationContext(sampleLock, now, workDay);
            // The scope starts the context stopwatch on entry and, when the using block is left,
            // stops it and logs the operation if it took at least LongTimeThreshold.
            using (ObjectAccessScope<object> scope = ObjectAccessScope<object>.Enter(null,
                
                (object o) => { context.StopWatch.Start(); },

                (object o) => { context.StopWatch.Stop(); CheckAndLogLongOperation("OrderInvalidSample", context.StopWatch); }))
            {
                this.CheckAndProductOrderInvalidSample(context.StopWatch.NewSubStopwatch("ProductInvalidSample"),
                    context, query);
                ISample invalidSample = context.Sample;
                // When a handler produced a sample, the Lis query is stamped with that sample's
                // creation time instead of the current time.
                now = invalidSample == null ? now : invalidSample.CreateTime;
                lis.Query(query, workDay, now);
                OrderInvalidSampleOperationResult res = new OrderInvalidSampleOperationResult()
                {
                    Sample = invalidSample,
                };
                return res;
            }
        }

        /// <summary>
        /// Prepares the sample that incoming analyzer results belong to and matches the results
        /// into it. A null results argument throws; otherwise the out values start as null and
        /// false and stay so when no PrepareResultArrivingSample subscriber returns a sample, in
        /// which case null is returned. The finally block logs every call with the sample and the
        /// match result, which stays an empty CommonMatchResult when matching did not run.
        /// </summary>
        public ISample PrepareMatchSample(AnalyzerResults results, ITube relateTube, IAnalyzer analyzer,
            bool isReportLatestResult, out List<ITest> matchedTests, out bool isContainBlood)
        {
            if (null == results)
            {
                throw new ArgumentNullException("检查results参数有效性 。");
            }

            matchedTests = null;
            isContainBlood = false;

            bool preparedSample = false;
            CommonMatchResult matchRes = new CommonMatchResult();
            ISample sample = null;

            try
            {
                sample = this.CheckAndProductResultArrivingSample(results, relateTube, analyzer);
                if (null == sample)
                {
                    return null;
                }

                // Match fills matchedTests and isContainBlood; its own result is kept only for the
                // log.
                matchRes = sample.Match(results, isReportLatestResult, out matchedTests, out isContainBlood);
                return sample;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "ReportService.PrepareMatchSample:finished, Sample is {0}, prePareRes is {1}, matchRes is {2}.",
                    sample, preparedSample, matchRes);
            }
        }

        #endregion

        #region 订样接口实现提取方法 - 订样

        /// <summary>
        /// Runs one ordering operation on a prepared context, in an order the steps depend on: the
        /// querying-sample handler fills context.Sample; the history is prepared next so the
        /// reorder and order handlers both receive it; a sample already taken on the machine is
        /// then reordered, otherwise OrderSample obtains the Order and QueryState that sample.Order
        /// consumes. Lis failure history follows, and finally the tube order may be passed to the
        /// analyzer. Timing and a summary log run in finally on every path, including exceptions.
        /// </summary>
        internal OrderSampleOperationResult Order(OrderSampleOperationContext context,
            DateTime createTime, AnalyzerQuery query, IAnalyzer analyzer, ITube tube, ILis lis, 
            bool isMatchRefGroup, IOrderUserState orderUserState)
        {
            bool hasSample = false;
            ErrorInfo takenOnMachineError = ErrorInfo.Ok;
            SampleOrderProcess orderRes = SampleOrderProcess.None;
            bool useTubeOrderRes = false;
            bool hasError = false;
            try
            {
                context.StopWatch.Start();
                this.CheckAndProductQueryingOrderSample(context.StopWatch.NewSubStopwatch("PrepareSample"),
                    context, createTime, query, tube, analyzer);
                Sample sample = context.Sample as Sample;
                // Without a sample there is nothing to order; the result built from the context is
                // returned and the summary log reports hasError true.
                if (null == sample)
                {
                    hasError = true;
                    return context.ToResult();
                }

                // The error service's last error is read right after AlreadyTakenOnMachine so the
                // summary log pairs that check with the error state seen at that moment.
                hasSample = sample.AlreadyTakenOnMachine;
                takenOnMachineError = ErrorService.Instance.LastError;
                // 记录样本历史对象
                this.PrepareSampleHistory(context.StopWatch.NewSubStopwatch("PrepareSampleHistory"), context);

                // Samples already taken on the machine go through the reorder event, which also
                // sets OperationType from IsUpdated; other samples go through the order event and
                // are then ordered here.
                if (hasSample)
                {
                    this.ReorderSample(context.StopWatch.NewSubStopwatch("Reorder"), context,
                        query, analyzer, tube, lis, orderUserState);

                    if (isMatchRefGroup)
                    {
                        this.MatchRefGroup(sample, InstrumentService.Instruments);
                    }

                    // 补充订单对象的查询异常信息
                    this.CheckAndAddRelisFailHistory(context.StopWatch, context.HasRelisFail, context);
                }
                else
                {
                    this.OrderSample(context.StopWatch.NewSubStopwatch("Order"), context,
                        query, analyzer, tube, lis, orderUserState);

                    // sample.Order needs the Order and QueryState that OrderSample stored in the
                    // context; calling it before OrderSample would pass values no handler has set
                    // yet.
                    orderRes = sample.Order(context.Order, context.QueryState);

                    if (isMatchRefGroup)
                    {
                        this.MatchRefGroup(sample, InstrumentService.Instruments);
                    }

                    // 重新设定操作类型
                    context.OperationType = OrderSampleOperationType.Order;

                    // A non-regular order process only marks hasError for the log; the returned
                    // result is still built from the context.
                    hasError |= !SampleOrderProcessHelper.IsRegularProcess(orderRes);
                    // 补充订单对象的查询异常信息
                    this.CheckAndAddQueryLisFailHistory(context.StopWatch, context.QueryState, context);
                }

                // The tube order goes to PutTubeOrderNoUse only when an analyzer was given, a
                // handler supplied a tube order and the sample is not invalid; the call's return
                // value is only logged.
                ITubeOrder tubeOrder = context.TubeOrder;
                bool isInvalidSample = sample.IsInvalid;
                if (null != analyzer && null != tubeOrder && !isInvalidSample)
                {
                    useTubeOrderRes = analyzer.PutTubeOrderNoUse(tubeOrder);
                }

                return context.ToResult();
            }
            finally
            {
                // Stopping here also covers the early return and exceptions, so the long-operation
                // check and the summary log see the whole duration.
                context.StopWatch.Stop();
                CheckAndLogLongOperation("Order", context.StopWatch);
                GenericLogger<TraceLogger>.RecordInfo(
                    "ReportService.Order:finished, context is {0}, createTime is {1}, query is {2}, analyzer is {3}, " +
                    "tube is {4}, lis is {5}, takenOnMachine is {6}, takenOnMachineError is {7}, orderRes is {8}, " +
                    "useTubeOrderRes is {9}, hasError is {10}.",
                    context, createTime, query, analyzer, tube, lis, hasSample, takenOnMachineError, orderRes,
                    useTubeOrderRes, hasError);
            }
        }

        #endregion

        #region 订样接口实现提取方法 - 订无效样本

        /// <summary>
        /// Asks OrderingInvalidSample subscribers to create the invalid sample and stores it in the
        /// context. With no subscriber nothing happens and the failure log fires; if the context
        /// already holds a sample, the event is not raised again. The handler runs under the
        /// context's OperateLock, and args.Sample, even when null, replaces context.Sample. The
        /// scope starts and stops the stopwatch; logging only occurs when preparation did not
        /// complete.
        /// </summary>
        private void CheckAndProductOrderInvalidSample(CompositeStopWatch watch,
            OrderInvalidSampleOperationContext context, AnalyzerQuery query)
        {
            EventHandler<InvalidSampleOrderEventArgs> handler = null;
            bool hasSample = false;
            bool prepared = false;
            try
            {
                using (ObjectAccessScope<object> scope = ObjectAccessScope<object>.Enter(null,
                    (object o) => { watch.Start(); }, (object o) => { watch.Stop(); }))
                {
                    handler = this.OrderingInvalidSample;
                    if (null == handler)
                    {
                        return;
                    }

                    hasSample = null != context.Sample;
                    if (hasSample)
                    {
                        prepared = true;
                        return;
                    }

                    InvalidSampleOrderEventArgs args = new InvalidSampleOrderEventArgs(
                        context.QueryTime, context.WorkDay, query);
                    lock (context.OperateLock)
                    {
                        handler(this, args);
                    }
                    context.Sample = args.Sample;
                    prepared = true;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!prepared, 
                    "ReportService.CheckAndProductOrderInvalidSample:fail, context is {0}, handler is {1}.",
                    context, handler);
            }
        }

        #endregion

        #region 订样接口实现提取方法 - 预处理样本

        /// <summary>
        /// Raises PrepareQueryingOrderSample to obtain the sample being ordered, skipping the event
        /// when the context already has one. The handler runs under OperateLock and args.Sample is
        /// copied into the context even when null, which makes Order return early. The finally
        /// block logs when there was no subscriber, an exception escaped, or the sample was already
        /// present.
        /// </summary>
        private void CheckAndProductQueryingOrderSample(CompositeStopWatch watch,
            OrderSampleOperationContext context, DateTime createTime, AnalyzerQuery query, ITube tube,
            IAnalyzer analyzer)
        {
            // 本方法有可能在批量样本/查询中调用多次，因此事件订阅者应避免重复做无效工作。
            EventHandler<QueryingSamplePrepareEventArgs> handler = null;

            bool alreadyProductedSample = false;
            bool prepared = false;
            try
            {
                watch.Start();
                handler = this.PrepareQueryingOrderSample;
                if (null == handler)
                {
                    return;
                }
                bool hasSample = null != context.Sample;
                if (hasSample)
                {
                    alreadyProductedSample = true;
                    prepared = true;
                    return;
                }
                QueryingSamplePrepareEventArgs args = new QueryingSamplePrepareEventArgs(
                    context.WorkDay, createTime, query, tube, analyzer);
                lock (context.OperateLock)
                {
                    handler(this, args);
                }
                context.Sample = args.Sample;
                prepared = true;
            }
            finally
            {
                // The sub-stopwatch is stopped and checked against the 2000 ms threshold on every
                // path.
                watch.Stop();
                CheckAndLogLongOperation("PrepareQueryingSample", watch);
                bool hasSample = alreadyProductedSample;
                GenericLogger<TraceLogger>.RecordInfoIf(!prepared || hasSample,
                    "ReportService.CheckAndProductQueringSample:finished, context is {0}, handler is {1}, " +
                    "alreadyProductedSample is {2}.",
                    context, handler, alreadyProductedSample);
            }
        }

        /// <summary>
        /// Unlike the ordering path, this locks the object from GetSampleLock directly instead of a
        /// context, so result handlers that obtain the same lock object run one at a time. The lock
        /// is fetched before the subscriber check, so the cache is consulted even when no
        /// subscriber exists. Returns args.Sample, which may be null; logs only when there was no
        /// subscriber or an exception escaped.
        /// </summary>
        private ISample CheckAndProductResultArrivingSample(AnalyzerResults results, ITube tube, 
            IAnalyzer analyzer)
        {
            EventHandler<ResultArrivingPrepareEventArgs> handler = null;
            bool prepared = false;
            ISample sample = null;
            try
            {
                SampleInfo sampleInfo = results.SampleInfo;
                object sampleLock = this.GetSampleLock(sampleInfo.SampleID);
                handler = this.PrepareResultArrivingSample;
                if (null == handler)
                {
                    return null;
                }
                ResultArrivingPrepareEventArgs args = new ResultArrivingPrepareEventArgs(results, tube, analyzer);
                lock (sampleLock)
                {
                    handler(this, args);
                }
                sample = args.Sample;
                prepared = true;

                return sample;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!prepared,
                    "ReportService.CheckAndProductResultArrivingSample:finished, handler is {0}, sample is {1}.",
                    handler, sample);
            }
        }

        #endregion

        #region 订样接口实现提取方法 - 重新订样

        /// <summary>
        /// Raises ReorderingSample for a sample already taken on the machine, passing the history
        /// prepared earlier; unlike the preparation helpers, no lock is taken around the handler
        /// here. Its outputs set the context's tube order, the relis failure flag read later by
        /// CheckAndAddRelisFailHistory, and the operation type, Reorder when args.IsUpdated is true
        /// and Order otherwise. With no subscriber the context is left unchanged and a failure is
        /// logged.
        /// </summary>
        private void ReorderSample(CompositeStopWatch watch, OrderSampleOperationContext context,
            AnalyzerQuery query, IAnalyzer analyzer, ITube tube, ILis lis,
            IOrderUserState orderUserState)
        {
            EventHandler<SampleReorderEventArgs> handler = this.ReorderingSample;

            bool operateSuccessfully = false;
            try
            {
                watch.Start();

                if (null == handler)
                {
                    return;
                }
                ISample sample = context.Sample;
                ISampleHistory history = context.History;
                SampleReorderEventArgs args = new SampleReorderEventArgs(
                    query, sample, analyzer, tube, lis, orderUserState, history);
                handler(this, args);

                context.TubeOrder = args.TubeOrder;
                context.HasRelisFail = args.HasRelisFail;
                context.OperationType = args.IsUpdated ?
                    OrderSampleOperationType.Reorder : OrderSampleOperationType.Order;
                operateSuccessfully = true;
            }
            finally
            {
                watch.Stop();
                CheckAndLogLongOperation("ReorderSample", watch);
                GenericLogger<TraceLogger>.RecordInfoIf(!operateSuccessfully,
                    "ReportService.ReorderSample:fail, context is {0}, query is {1}, analyzer is {2}, tube is {3}, " +
                    "lis is {4}, handler is {5}.",
                    context, query, analyzer, tube, lis, handler);
            }
        }

        #endregion

        #region 订样接口实现提取方法 - 定样本

        /// <summary>
        /// Raises OrderingSample for a sample not yet on the machine and copies Order, TubeOrder
        /// and QueryState from the args into the context; Order then hands Order and QueryState to
        /// sample.Order and QueryState to CheckAndAddQueryLisFailHistory. With no subscriber those
        /// context values stay as they were and a failure is logged.
        /// </summary>
        private void OrderSample(CompositeStopWatch watch, OrderSampleOperationContext context,
            AnalyzerQuery query, IAnalyzer analyzer, ITube tube, ILis lis,
            IOrderUserState orderUserState)
        {
            EventHandler<SampleOrderEventArgs> handler = this.OrderingSample;

            bool operateSuccessfully = false;
            try
            {
                watch.Start();

                if (null == handler)
                {
                    return;
                }
                SampleOrderEventArgs args = new SampleOrderEventArgs(
                    query, context.Sample, analyzer, tube, lis, orderUserState, context.History);
                handler(this, args);

                context.Order = args.Order;
                context.TubeOrder = args.TubeOrder;
                context.QueryState = args.QueryState;
                operateSuccessfully = true;
            }
            finally
            {
                watch.Stop();
                CheckAndLogLongOperation("OrderSample", watch);
                GenericLogger<TraceLogger>.RecordInfoIf(!operateSuccessfully,
                    "ReportService.OrderSample:fail, context is {0}, query is {1}, analyzer is {2}, tube is {3}, " +
                    "lis is {4}, handler is {5}.",
                    context, query, analyzer, tube, lis, handler);
            }
        }

        #endregion

        #region 订样接口实现提取方法 - 补充历史异常

        /// <summary>
        /// Reorder path: the flag is the HasRelisFail value the reorder handler left in the
        /// context.
        /// </summary>
        private void CheckAndAddRelisFailHistory(CompositeStopWatch ownerWatch,
            bool hasRelisFail, OrderSampleOperationContext context)
        {
            if (hasRelisFail)
            {
                this.AddLisFailHistory(ownerWatch.NewSubStopwatch("AddRelisFail"), context);
            }
        }

        /// <summary>
        /// Order path: SampleQueryStateHelper.HasLisFail on the order handler's query state decides
        /// whether a Lis failure entry is written.
        /// </summary>
        private void CheckAndAddQueryLisFailHistory(CompositeStopWatch ownerWatch,
            SampleQueryState queryState, OrderSampleOperationContext context)
        {
            if (SampleQueryStateHelper.HasLisFail(queryState))
            {
                this.AddLisFailHistory(ownerWatch.NewSubStopwatch("AddQueryLisFail"), context);
            }
        }

        /// <summary>
        /// Writes a LisQueryFailed history entry stamped with the context's query time and an actor
        /// string resolved from the configured actor IDs. PrepareSampleHistory is called again but
        /// returns at once when the history already exists, so the history event is not raised
        /// twice then. A null history or setting ends the method without writing, and any
        /// unsuccessful update is logged.
        /// </summary>
        private void AddLisFailHistory(CompositeStopWatch watch, OrderSampleOperationContext context)
        {
            ReportServiceSetting setting = null;
            ISampleHistory history = null;
            bool updateHistoryRes = false;
            bool updatedHistory = false;
            try
            {
                this.PrepareSampleHistory(watch, context);
                history = context.History;
                // The setting is read once through SettingInternal; a concurrent Initialize or
                // Uninitialize only affects later calls.
                setting = this.SettingInternal;
                if (null == history || null == setting)
                {
                    return;
                }

                updateHistoryRes = history.UpdateResult(
                    new HistoryActionDetail(),
                    SampleDoneAction.LisQueryFailed,
                    ResManager.GetStrOrId(setting.QueryLisFailHistoryActorIds),
                    context.QueryTime);
                updatedHistory = updateHistoryRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!updatedHistory,
                    "ReportService.AddRelisFailHistory:fail, context is {0}, history is {1}, updateHistoryRes is {2}.",
                    context, history, updateHistoryRes);
            }
        }

        #endregion

        #region 订样接口公共方法

        /// <summary>
        /// Raises PreparingSampleHistory with the context's sample and stores args.History, unless
        /// the context already has a history. The handler runs under OperateLock and is timed by a
        /// PrepareHistory sub-stopwatch that the scope stops when the block is left. No subscriber
        /// or an escaped exception leads to the failure log.
        /// </summary>
        private void PrepareSampleHistory(CompositeStopWatch ownerWatch,
            ReportPreparationOperationContextBase context)
        {
            EventHandler<SampleHistoryPrepareEventArgs> handler = this.PreparingSampleHistory;
            bool prepared = false;
            bool historyAlreadyPrepared = false;
            try
            {
                if (null == handler)
                {
                    return;
                }
                bool hasHistory = null != context.History;
                if (hasHistory)
                {
                    historyAlreadyPrepared = true;
                    prepared = true;
                    return;
                }

                using (ObjectAccessScope<CompositeStopWatch> scope = new ObjectAccessScope<CompositeStopWatch>(
                    ownerWatch.NewSubStopwatch("PrepareHistory"), (CompositeStopWatch w) => { w.Stop(); }))
                {
                    scope.AccessObject.Start();
                    SampleHistoryPrepareEventArgs args = new SampleHistoryPrepareEventArgs(context.Sample);
                    lock (context.OperateLock)
                    {
                        handler(this, args);
                    }
                    context.History = args.History;
                    prepared = true;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!prepared,
                    "ReportService.PrepareSampleHistory:fail, context is {0}, handler is {1}, "
                    + "historyAlreadyPrepared is {2}.",
                    context, handler, historyAlreadyPrepared);
            }
        }

        /// <summary>
        /// Factory for the lock cache: each call yields a new plain object and the sample ID is not
        /// used.
        /// </summary>
        private static object CreateSampleLock(object sampleID)
        {
            return new object();
        }

        /// <summary>
        /// Logs the operation name and the full stopwatch details when the elapsed time reaches
        /// LongTimeThreshold; with 2000 ms, an elapsed 2000 ms is logged and 1999 ms is not.
        /// </summary>
        private static void CheckAndLogLongOperation(string operationName, CompositeStopWatch watch)
        {
            bool tooLong = watch.ElapseMilliseconds >= LongTimeThreshold;
            GenericLogger<TraceLogger>.RecordInfoIf(tooLong,
                "{0} use too much time, details are {1}.",
                operationName, watch);
        }

        #endregion

        #endregion

        #region Lis报告结果前处理类成员

        #region Lis报告结果前处理事件

        #region 样本到达事件

        /// <summary>
        /// 样本结果到达事件，
        /// 订阅时必须保证注册的是一个读方法。
        /// </summary>
        public event EventHandler<SampleAutoPrintEventArgs> SampleResultArrived;

        #endregion

        #region 样本结果已审核事件

        /// <summary>
        /// 样本结果已审核事件，
        /// 订阅时必须保证注册的是一个读方法。
        /// </summary>
        public event EventHandler<SampleAutoPrintEventArgs> SampleResultAudited;

        #endregion

        #region 样本微检完成事件

        /// <summary>
        /// 样本微检完成事件，
        /// 订阅时必须保证注册的是一个读方法。
        /// </summary>
        public event EventHandler<SampleAutoPrintEventArgs> SampleWaitMicro;

        #endregion

        #endregion

        #region 公共方法

        /// <summary>
        /// 获取仪器关联的报告类型内存参数
        /// </summary>
        /// <param name="instrument">仪器</param>
        /// <param name="useTypes">报告类型</param>
        private string[] GetPara(IInstrument instrument, List<ParamUseType> useTypes)
        {
            // A null instrument or use-type list yields an empty array. Union drops duplicates and
            // keeps first-seen order, so ReportParam {A, B} and ReportBodyParam {B, C} give {A, B,
            // C}; the research branch then appends research and research-body parameters not
            // already present. Without RePort in the list, the research branch starts from the
            // empty array.
            if (instrument == null
                || useTypes == null)
            {
                return new string[] { };
            }

            string[] result = new string[] { };

            if (useTypes.Contains(ParamUseType.RePort))
            {
                result = instrument.ReportParam.Union(instrument.ReportBodyParam).Union(instrument.ReportParam).ToArray();
            }

            if (useTypes.Contains(ParamUseType.Research))
            {
                result = result.Union(instrument.ResearchParam).Union(instrument.ResearchBodyParam).ToArray();
            }

            return result;
        }
        #endregion

        #endregion

        #region Lis Hema House code渠道映射

        /// <summary>
        /// Instance-level access to the static map, so assigning through any instance replaces the
        /// map ConvertHemaCellCategoryEnumToLisId uses for every caller.
        /// </summary>
        internal Dictionary<string, HemaProtocolParamAttribute> HemaProtocolParamAttributes
        {
            get
            {
                return hemaProtocolParamAttributes;
            }
            set
            {
                hemaProtocolParamAttributes = value;
            }
        }

        /// <summary>
        /// Maps the string value of each static field of HemaLisObjectConvertor that
        /// ReflectionHelper returns with a HemaProtocolParamAttribute to that attribute. Field
        /// values are cast to string, so a non-string field throws InvalidCastException; null or
        /// empty values are skipped, and when two fields hold the same value the later one in the
        /// returned list wins.
        /// </summary>
        internal static Dictionary<string, HemaProtocolParamAttribute> GetHemaProtocolParamAttributes()
        {
            Dictionary<string, HemaProtocolParamAttribute> attrs = new Dictionary<string, HemaProtocolParamAttribute>();
            List<KeyValuePair<FieldInfo, HemaProtocolParamAttribute>> attributes =
                ReflectionHelper.ReadStaticFieldAttributes<HemaProtocolParamAttribute>(
                    typeof(HemaLisObjectConvertor));
            foreach (KeyValuePair<FieldInfo, HemaProtocolParamAttribute> kv in attributes)
            {
                string key = (string)kv.Key.GetValue(null);
                if (!string.IsNullOrEmpty(key))
                {
                    attrs[key] = kv.Value;
                }
            }
            return attrs;
        }

        /// <summary>
        /// Built once by the static initializer, which runs before instance is created further
        /// down.
        /// </summary>
        private static Dictionary<string, HemaProtocolParamAttribute> hemaProtocolParamAttributes = GetHemaProtocolParamAttributes();

        /// <summary>
        /// Reverse lookup: returns the key, the static field's string value, of the first attribute
        /// whose Type equals the given category. When several attributes share a Type, the one
        /// returned depends on dictionary enumeration order. A null map or no match yields an empty
        /// string, never null.
        /// </summary>
        public string ConvertHemaCellCategoryEnumToLisId(string cellCategory)
        {
            if (hemaProtocolParamAttributes == null)
            {
                return string.Empty;
            }
            foreach (var kv in hemaProtocolParamAttributes)
            {
                HemaProtocolParamAttribute item = kv.Value;
                if (item != null && item.Type.Equals(cellCategory))
                {
                    return kv.Key;
                }
            }
            return string.Empty;
        }
        #endregion

        #region 报告类只读属性

        /// <summary>
        /// The lock is the one Initialize and Uninitialize take when replacing the field, so this
        /// read is ordered against those swaps; the returned object is then used outside the lock.
        /// </summary>
        internal ReportServiceSetting SettingInternal
        {
            get
            {
                lock (this)
                {
                    ReportServiceSetting currentSetting = this.setting;
                    return currentSetting;
                }
            }
        }

        #endregion

        #region IReportService、IReportPreparationService、ILisReportResultPreparationService方法实现

        /// <summary>
        /// Stores a clone of the given setting under the instance lock, so the service keeps its
        /// own object rather than the caller's. A null setting throws before anything is logged;
        /// otherwise the call is logged in finally even if Clone throws.
        /// </summary>
        public void Initialize(ReportServiceSetting setting)
        {
            if (null == setting)
            {
                throw new ArgumentNullException("setting");
            }
            try
            {
                lock (this)
                {
                    this.setting = (ReportServiceSetting)setting.Clone();
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "ReportService.Initialize:finished, setting is {0}.", setting);
            }
        }

        /// <summary>
        /// Resets to a new default object rather than null, so SettingInternal keeps returning an
        /// object after this call.
        /// </summary>
        public void Uninitialize()
        {
            try
            {
                lock (this)
                {
                    this.setting = new ReportServiceSetting();
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("ReportService.Uninitialize:finished.");
            }
        }

        /// <summary>
        /// Converts a sample's tests into AnalyzerResults by passing each test to the creator
        /// registered for its type in analyzerResultCreators; null tests, types without a creator
        /// and creators returning null are skipped. For example, tests of type BloodRoutine,
        /// ThirdPartyScanning and Crp give two results, and the run data (analysis time, instrument
        /// serial, type, mode, name, tube position) come from the first, the BloodRoutine one. Null
        /// sample, null test list, no converted results or no analysis info on the first result
        /// return null.
        /// </summary>
        public AnalyzerResults ToAnalyzerResults(ISample sample)
        {
            if (null == sample)
            {
                return null;
            }

            List<ITest> tests = sample.Tests;
            if (null == tests)
            {
                return null;
            }

            SampleInfo sampleInfo = new SampleInfo()
            {
                SampleID = sample.SampleID ?? String.Empty,
                ItemType = sample.ItemType,
                CreateTime = sample.CreateTime
            };
            List<AnalyzerResultBase> resultBases = new List<AnalyzerResultBase>();
            foreach (ITest test in tests)
            {
                if (null == test)
                {
                    continue;
                }

                TestType type = test.Type;
                Func<ITest, SampleInfo, AnalyzerResultBase> creator =
                    analyzerResultCreators.ContainsKey(type) ? analyzerResultCreators[type] : null;
                AnalyzerResultBase analyzeResultBase = null == creator ? null : creator(test, sampleInfo);
                if (null != analyzeResultBase)
                {
                    resultBases.Add(analyzeResultBase);
                }
            }

            if (resultBases.Count() <= 0)
            {
                return null;
            }
            AnalyseInfoBase analyseInfo = resultBases[0].GetAnalyseInfo<AnalyseInfoBase>();
            if (null == analyseInfo)
            {
                return null;
            }

            // 当前使用假的患者信息。否则插入报告的患者信息会丢失
            return new AnalyzerResults(resultBases, sampleInfo, new PatientInfo(),
                analyseInfo.AnalyseTime, analyseInfo.InstrumentSerialNo,
                analyseInfo.InstrumentType, analyseInfo.AnalyseMode,
                analyseInfo.InstrumentName, analyseInfo.TubePosition);
        }

        /// <summary>
        /// Copies a third-party scanning test into an existing result section by section. Each of
        /// the WBC, RBC, PLT and other sections is filled only when both the test's observation and
        /// the result's section exist; WBC also has its cell categories rebuilt. Image lists are
        /// replaced with the frames' images only when the result already holds a non-null list.
        /// Sign operator, sign time, extra number and comment are copied whenever both arguments
        /// are non-null.
        /// </summary>
        public void FillThirdPartyScanningResult(IThirdPartyScanningTest thirdPartyScanningTest,
            AnalyzerThirdPartyScanningResult thirdPartyScanningResult)
        {
            if (thirdPartyScanningTest == null || thirdPartyScanningResult == null)
            {
                return;
            }
            // 白细胞
            var thirdPartyScanningWbcObservation = thirdPartyScanningTest.ThirdPartyScanningWbcObservation;
            var thirdPartyScanningWbcResult = thirdPartyScanningResult.ThirdPartyScanningWbcResult;
            if (thirdPartyScanningWbcObservation != null && thirdPartyScanningWbcResult != null)
            {
                thirdPartyScanningWbcResult.IsConfirmResult = thirdPartyScanningWbcObservation.IsComfirmResult;
                thirdPartyScanningWbcResult.Remark = thirdPartyScanningWbcObservation.Remark;
                CreateAnalyzerThirdPartyScanningCellCategory(thirdPartyScanningWbcResult, thirdPartyScanningWbcObservation.Categories);
            }
            // 红细胞
            var thirdPartyScanningRbcObservation = thirdPartyScanningTest.ThirdPartyScanningRbcObservation;
            var thirdPartyScanningRbcResult = thirdPartyScanningResult.ThirdPartyScanningRbcResult;
            if (thirdPartyScanningRbcObservation != null && thirdPartyScanningRbcResult != null)
            {
                thirdPartyScanningRbcResult.IsConfirmResult = thirdPartyScanningRbcObservation.IsComfirmResult;
                thirdPartyScanningRbcResult.Remark = thirdPartyScanningRbcObservation.Remark;
                thirdPartyScanningRbcResult.BasicInfo = thirdPartyScanningRbcObservation.BasicInfo;
                thirdPartyScanningRbcResult.Mophologies = thirdPartyScanningRbcObservation.Mophologies;
            }
            // 血小板
            var thirdPartyScanningPltObservation = thirdPartyScanningTest.ThirdPartyScanningPltObservation;
            var thirdPartyScanningPltResult = thirdPartyScanningResult.ThirdPartyScanningPltResult;
            if (thirdPartyScanningPltObservation != null && thirdPartyScanningPltResult != null)
            {
                thirdPartyScanningPltResult.IsConfirmResult = thirdPartyScanningPltObservation.IsComfirmResult;
                thirdPartyScanningPltResult.Remark = thirdPartyScanningPltObservation.Remark;
                thirdPartyScanningPltResult.BasicInfo = thirdPartyScanningPltObservation.BasicInfo;
                thirdPartyScanningPltResult.Mophologies = thirdPartyScanningPltObservation.Mophologies;
            }
            // 公共图像
            var thirdPartyScanningRbcpltResultImages = thirdPartyScanningResult.ThirdPartyScanningRbcpltResultImages;
            var rbcObservationFrames = thirdPartyScanningRbcObservation != null ? thirdPartyScanningRbcObservation.Frames : null;
            var pltObservationFrames = thirdPartyScanningPltObservation != null ? thirdPartyScanningPltObservation.Frames : null;
            // RBC frames take precedence; PLT frames are used only when the RBC observation or its
            // frame list is missing. For example, null RBC frames and three PLT frames give a
            // three-image list.
            if (rbcObservationFrames != null && thirdPartyScanningRbcpltResultImages != null)
            {
                thirdPartyScanningResult.ThirdPartyScanningRbcpltResultImages = rbcObservationFrames.Select(f => f.Image).ToList();
            }
            else if (pltObservationFrames != null && thirdPartyScanningRbcpltResultImages != null)
            {
                thirdPartyScanningResult.ThirdPartyScanningRbcpltResultImages = pltObservationFrames.Select(f => f.Image).ToList();
            }
            // 其它
            var thirdPartyScanningOtherObservation = thirdPartyScanningTest.ThirdPartyScanningOtherObservation;
            var thirdPartyScanningOtherResult = thirdPartyScanningResult.ThirdPartyScanningOtherResult;
            if (thirdPartyScanningOtherObservation != null && thirdPartyScanningOtherResult != null)
            {
                thirdPartyScanningOtherResult.IsConfirmResult = thirdPartyScanningOtherObservation.IsComfirmResult;
                thirdPartyScanningOtherResult.Remark = thirdPartyScanningOtherObservation.Remark;
            }
            // 其它图像
            var thirdPartyScanningOtherResultImages = thirdPartyScanningResult.ThirdPartyScanningOtherResultImages;
            var otherObservationFrames = thirdPartyScanningOtherObservation != null ? thirdPartyScanningOtherObservation.Frames : null;
            if (otherObservationFrames != null
                && thirdPartyScanningOtherResultImages != null)
            {
                thirdPartyScanningResult.ThirdPartyScanningOtherResultImages = otherObservationFrames.Select(f => f.Image).ToList();
            }
            // 其它信息
            thirdPartyScanningResult.SignOperator = thirdPartyScanningTest.SignOperator;
            thirdPartyScanningResult.SignTime = thirdPartyScanningTest.SignTime;
            thirdPartyScanningResult.ScanningModeExtraNumber = thirdPartyScanningTest.ScanningModeExtraNumber;
            thirdPartyScanningResult.ResultComment = thirdPartyScanningTest.ResultComment;
        }

        /// <summary>
        /// Evaluates each enabled user-defined parameter against the sample and stores them through
        /// sample.SetCustomParamResult, whose return value is returned. A parameter whose formula
        /// cannot be converted, or that names a value the sample cannot supply, is left out
        /// entirely; one that fails during calculation is kept with the invalid-value text. Null
        /// arguments return false without logging, while the finally block logs whenever the
        /// returned value is false or an exception escapes.
        /// </summary>
        public bool CalculateCustomParams(ISample sample, UserCustomParamConfig cfg, Dictionary<String, String> currentParamUnit)
        {
            bool hasError = false;
            if (null == sample || null == cfg || null == currentParamUnit)
            {
                return hasError = false;
            }
            try
            {
                IList<ExpressionElement> postfixFormulaExpression = null;
                List<CustomParamObject> cusParams = new List<CustomParamObject>();
                IEnumerable<Quavito.Hematology.CommonTypes.UserCustomParameterDefinition> userCustomParams = cfg.CustomParams.Where(p => p.IsUse);
                foreach (Quavito.Hematology.CommonTypes.UserCustomParameterDefinition userCustomParam in userCustomParams)
                {
                    // postfixFormulaExpression is overwritten by each validation, so the
                    // calculation below always uses the current parameter's formula.
                    if (!this.CheckCustomParamValid(sample, userCustomParam.Formula, currentParamUnit, out postfixFormulaExpression))
                    {
                        continue;
                    }
                    object calculateRes = this.CalculateSingleCustomParam(sample, currentParamUnit, postfixFormulaExpression);
                    // Missing high or low limits become ParamConstValues' empty value, and the
                    // stored formula text is read from the original expression, not the postfix
                    // one.
                    CustomParamObject validCustParam = new CustomParamObject(
                        userCustomParam.ParamName,
                        calculateRes == null ? ParamConstValues.Instance.InvalidParamValueText : calculateRes,
                        userCustomParam.Unit,
                        userCustomParam.HighLimit == null ? ParamConstValues.Instance.EmptyParamValue : userCustomParam.HighLimit.Value,
                        userCustomParam.LowLimit == null ? ParamConstValues.Instance.EmptyParamValue : userCustomParam.LowLimit.Value,
                        userCustomParam.Precision,
                        ParamObjectStatus.None,
                        CustomParamExpressionTranslator.ReadFormulaExpression(userCustomParam.Formula)
                        );

                    cusParams.Add(validCustParam);
                }
                return hasError = sample.SetCustomParamResult(cusParams);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!hasError,
                    "ReportService.CalculateCustomParams:fail, sample is {0}, cfg is {1}, currentParamUnit is {2}",
                    sample, cfg, string.Join("+", currentParamUnit));
            }
        }

        /// <summary>
        /// Hands the report's tests named in the auto-print info, with their types and print
        /// states, to AutoPrintTypeHelper.NeedPrint. A missing report counts as an empty test list
        /// rather than an error. Null inputs or an empty sample ID return false and also hit the
        /// failure log, because finished is set only after NeedPrint returns.
        /// </summary>
        public bool IsSampleTestNeedPrint(ISample sample, AutoPrintSampleInfo info)
        {
            bool finished = false;
            bool res = false;
            try
            {
                if (null == sample || null == info || String.IsNullOrEmpty(info.SampleId))
                {
                    return false;
                }

                ReportType reportType = info.Report;
                IReport report = sample.GetReport(reportType);
                List<ITest> autoPrintCandidateTests = report == null ? new List<ITest>() : report.GetTests(info.TestIdentifiers);
                //搜索报告中的test列表，判断自动打印的技师与该报告中的全部test是否需要打印
                res = AutoPrintTypeHelper.NeedPrint<ITest>(
                        info.AutoPrintType, reportType, autoPrintCandidateTests,
                        t => t.Type, t => t.PrintState);
                finished = true;
                return res;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !finished,
                    "ReportService.IsSampleTestNeedPrint:fail, sample is {0}",
                    sample);
            }
        }

        /// <summary>
        /// Raises a SampleArrived auto-print notification for each report with no outstanding
        /// analysis. Invalid and background samples return quietly; null arguments return with a
        /// failure log. The remaining test items string is split into analysis mode groups that are
        /// checked against each report's printed test types.
        /// </summary>
        public void NotifySampleArrived(ISample sample, IList<ReportType> reportTypes)
        {
            bool finished = false;
            try
            {
                if (null == sample || null == reportTypes)
                {
                    return;
                }
                if (sample.IsInvalid || sample.IsBackground)
                {
                    finished = true;
                    return;
                }

                TestItems remainTestItemsInfo = sample.RemainTestItemsInfo;
                // A missing remaining-items object is treated as an empty string.
                string remainTestItems = null == remainTestItemsInfo ? String.Empty : remainTestItemsInfo.RemainTestItemsString;

                AnalyzeModeGroup[] analyzeModeGroup;
                analyzeModeGroup = AnalyzeModeWords.GetGroups(remainTestItems);

                foreach (ReportType reportType in reportTypes)
                {
                    IReport autoPrintCandidateReport = sample.GetReport(reportType);
                    if (autoPrintCandidateReport == null)
                    {
                        continue;
                    }
                    //检查当前报告类型是否包含了完整的测试项目
                    TestType[] printingTestTypes = ReportTypeHelper.GetPrintTests(reportType);
                    printingTestTypes = printingTestTypes == null ? new TestType[] { } : printingTestTypes;

                    // isCompleted is true when some remaining group maps to a test type this
                    // report prints, and notifications are raised only when it is false. For
                    // example, if the remaining groups map only to Crp and the report prints only
                    // BloodRoutine, isCompleted is false and the report is notified.
                    bool isCompleted = analyzeModeGroup.Any(g => printingTestTypes.Contains<TestType>(TestTypeHelper.GetTest(g)));
                    if (!isCompleted)
                    {
                        List<ITest> autoPrintCandidateTests = autoPrintCandidateReport.Tests;
                        // Tests already printed are excluded; GroupPrintTask splits the rest into
                        // print tasks using each test's type and matched state, and each group
                        // becomes one event carrying its test identifiers.
                        List<ITest> eligibleAutoPrintTests = autoPrintCandidateTests == null ? new List<ITest>() : autoPrintCandidateTests.Where(t => t.PrintState != TestPrintState.HasPrinted).ToList();
                        List<List<ITest>> testGroups = ReportTypeHelper.GroupPrintTask(reportType, eligibleAutoPrintTests, t => t.Type, t => t.State == ResultType.Matched);
                        foreach (var testGroup in testGroups)
                        {
                            this.OnSampleResultNotified(AutoPrintType.SampleArrived, sample, reportType, testGroup.Select(t => t.Identifier).ToList());
                        }
                    }
                }
                finished = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!finished,
                    "ReportService.NotifySampleArrived:fail, sample is {0}.",
                    sample);
            }
        }

        /// <summary>
        /// Raises SampleAudited once per report type with an empty test identifier list; unlike the
        /// arrival and micro-check notifications it does not skip invalid or background samples,
        /// and OnSampleResultNotified still drops samples without an identifier.
        /// </summary>
        public void NotifySampleAudited(ISample sample, IList<ReportType> reportTypes)
        {
            if (null == sample || null == reportTypes)
            {
                return;
            }
            foreach (ReportType reportType in reportTypes)
            {
                this.OnSampleResultNotified(AutoPrintType.SampleAudited, sample, reportType, new List<string>());
            }
            return;
        }

        /// <summary>
        /// Raises SampleWaitMicro directly, only when the report is in the WaitMicroCheckAudit
        /// state, with one event per test whose type is among the report type's micro-check print
        /// tests and which has not been printed. Null, invalid or background samples, a missing
        /// report or an empty test list return early and, like an exception, produce the failure
        /// log; a missing handler or any other state does not.
        /// </summary>
        public void NotifySampleWaitMicro(ISample sample, ReportType reportType)
        {
            bool finished = false;
            EventHandler<SampleAutoPrintEventArgs> handler = null;
            AutoPrintSampleInfo info = null;

            try
            {
                if (null == sample || sample.IsInvalid || sample.IsBackground)
                {
                    return;
                }
                IReport report = sample.GetReport(reportType);
                if (null == report)
                {
                    return;
                }
                SampleState sampleState = report.State;
                List<ITest> autoPrintCandidateTests = report.Tests;
                if (null == autoPrintCandidateTests || 0 >= autoPrintCandidateTests.Count)
                {
                    return;
                }
                handler = this.SampleWaitMicro;
                if (null != handler && SampleState.WaitMicroCheckAudit == sampleState)
                {
                    TestType[] printingTestTypes = ReportTypeHelper.GetMicroCheckPrintTests(reportType);
                    printingTestTypes = printingTestTypes == null ? new TestType[] { } : printingTestTypes;

                    foreach (ITest test in autoPrintCandidateTests)
                    {
                        if (printingTestTypes.Contains<TestType>(test.Type)
                            && test.PrintState != TestPrintState.HasPrinted)
                        {
                            info = new AutoPrintSampleInfo(AutoPrintType.SampleWaitingMicro, sample.Identifier, reportType, new List<string>() { test.Identifier });
                            // The sender here is this, whereas OnSampleResultNotified raises its
                            // events with a null sender.
                            handler(this, new SampleAutoPrintEventArgs(info, sample));
                        }
                    }
                }
                finished = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !finished,
                    "RuleRouteService.RaiseRuleRunned: handler is {0}, sample is {1}",
                    handler, sample);
            }
        }

        /// <summary>
        /// Starts turnaround timing with the TAT configuration read on each call. The cast needs
        /// the concrete Sample type; any other ISample implementation throws InvalidCastException.
        /// </summary>
        public void NotitySampleBeginTAT(ISample sample)
        {
            if (sample == null)
            {
                return;
            }
            ((Sample)sample).BeginTAT(ConfigProvider.ReadConfig<TATInfo>());
        }

        /// <summary>
        /// Matches the patient's age, age type and gender against a reference range. Null arguments
        /// throw; exceptions from matching are logged and, unless ExceptionHelper deems them
        /// critical, turn into a null result.
        /// </summary>
        public IRefGroup GetCurrentRefGroup(PatientInfo patientInfo, IRefRange refRange)
        {
            if (null == patientInfo)
            {
                throw new ArgumentNullException("patientInfo");
            }
            if (null == refRange)
            {
                throw new ArgumentNullException("refRange");
            }
            try
            {
                IRefGroup matchedGroup = refRange.MatchRefGroup(
                    patientInfo.Age, patientInfo.AgeType, patientInfo.Gender);
                return matchedGroup;
            }
            catch (Exception error)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(error);
                if (ExceptionHelper.IsCritialException(error))
                {
                    throw;
                }
                return null;
            }
        }

        /// <summary>
        /// Builds a report-type-to-group map: a type without an active reference range maps to
        /// null, a repeated type overwrites its earlier entry, and null arguments give an empty
        /// map. A non-critical exception discards the entries built so far and returns a new empty
        /// map.
        /// </summary>
        public Dictionary<ReportType, IRefGroup> GetCurrentRefGroups(List<ReportType> reportTypes,
            PatientInfo patientInfo)
        {
            Dictionary<ReportType, IRefGroup> result = new Dictionary<ReportType, IRefGroup>();

            if (null == reportTypes || null == patientInfo)
            {
                return result;
            }

            try
            {
                foreach (ReportType reportType in reportTypes)
                {
                    IRefRange refRange = RefRangeActivateService.Instance.GetActiveRefRange(reportType);
                    if (null == refRange)
                    {
                        result[reportType] = null;
                        continue;
                    }

                    // Matching goes through the static Instance rather than this.
                    IRefGroup matchedGroup = Instance.GetCurrentRefGroup(patientInfo, refRange);
                    result[reportType] = matchedGroup;
                }

                return result;
            }
            catch (Exception error)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(error);
                if (ExceptionHelper.IsCritialException(error))
                {
                    throw;
                }

                return new Dictionary<ReportType, IRefGroup>();
            }
        }

        /// <summary>
        /// Scales a value by the power factors of the matching UnitConvertInfo entries: value times
        /// source power divided by destination power, so 5.0 with source power 1000 and destination
        /// power 1 gives 5000.0. Missing units, name or unit strings, or a missing entry for either
        /// unit return defaultValue; equal units return srcValue before any lookup. A value that is
        /// not a boxed double, such as an int or a string, and the empty sentinel pass through
        /// unchanged.
        /// </summary>
        public object ConvertParamValue(List<UnitConvertInfo> units,
            string paramName, object srcValue, string srcUnit, string dstUnit,
            object defaultValue)
        {
            bool canConvert = 
                null != units
                && !String.IsNullOrEmpty(paramName)
                && null != srcUnit
                && null != dstUnit;
            if (!canConvert)
            {
                return defaultValue;
            }

            if (srcUnit == dstUnit)
            {
                return srcValue;
            }

            // FirstOrDefault takes the first entry when the list holds duplicates for the same
            // parameter and unit.
            UnitConvertInfo srcUnitInfo = units.FirstOrDefault((u) => u.ParamName == paramName && u.Unit == srcUnit);
            UnitConvertInfo dstUnitInfo = units.FirstOrDefault((u) => u.ParamName == paramName && u.Unit == dstUnit);
            if (srcUnitInfo == null || dstUnitInfo == null)
            {
                return defaultValue;
            }

            if (!(srcValue is double))
            {
                return srcValue;
            }
            if ((double)srcValue == ParamConstValues.Instance.EmptyParamValue)
            {
                return srcValue;
            }
            return ((double)srcValue * srcUnitInfo.Power) / dstUnitInfo.Power;
        }

        public bool MatchRefGroup(ISample sample, Dictionary<InstrumentType, IInstrument> instrument)
        {
            return true;
        }

        /// <summary>
        /// Wraps the given types unchanged; Analyze is one of the two reasons SignCV acts on.
        /// </summary>
        public SampleAutoClassifyStatus PrepareAutoClassifyStatusForAnalyze(ISample sample, List<TestType> testTypes)
        {
            return new SampleAutoClassifyStatus(SampleAutoClassifyReason.Analyze, sample, testTypes);
        }

        /// <summary>
        /// ModifySampleID is the other reason SignCV acts on.
        /// </summary>
        public SampleAutoClassifyStatus PrepareAutoClassifyStatusForModifySampleID(ISample sample, List<TestType> testTypes)
        {
            return new SampleAutoClassifyStatus(SampleAutoClassifyReason.ModifySampleID, sample, testTypes);
        }

        /// <summary>
        /// Collects the distinct test types of the sample whose report is in reportTypes. A null
        /// sample or test list gives a null type list, which SignCV treats as nothing to sign; a
        /// null reportTypes filters out every type.
        /// </summary>
        public SampleAutoClassifyStatus PrepareAutoClassifyStatusForReviseTestItems(ISample sample,
            IList<ReportType> reportTypes)
        {
            Func<TestType, bool> func1 = (TestType t) =>
            {
                return reportTypes != null && reportTypes.Contains(t.GetReport());
            };
            List<ITest> sampleTests = sample == null ? null : sample.Tests;
            List<TestType> reviseTestTypes = sampleTests == null ? null :
                        sampleTests.Select<ITest, TestType>((t) => t.Type).Where<TestType>(
                            func1).Distinct().ToList<TestType>();
            return new SampleAutoClassifyStatus(SampleAutoClassifyReason.ReviseTestItems, sample, reviseTestTypes);;
        }

        /// <summary>
        /// Returns the sample's CV slide scanner tests once their report is audited. The status
        /// must come from analysis or a sample ID change and include ThirdPartyScanning; a test
        /// counts only when its type is ThirdPartyScanning and its instrument type is
        /// CVSlideScanner. An incomplete status gives null and each other failed condition an empty
        /// list; the finished log is written only once the CV test list is non-empty.
        /// </summary>
        public List<ITest> SignCV(SampleAutoClassifyStatus status)
        {
            ISample sample = status == null ? null : status.Sample;
            List<TestType> testTypes = status == null ? null : status.TestTypes;
            if (null == status || null == sample || null == testTypes)
            {
                return null;
            }
            SampleAutoClassifyReason reason = status.Reason;
            bool isOrderSampleRelating = SampleAutoClassifyReason.Analyze == reason
                || SampleAutoClassifyReason.ModifySampleID == reason;
            if (!isOrderSampleRelating)
            {
                return new List<ITest>();
            }
            TestType cvtestType = TestType.ThirdPartyScanning;
            if (!testTypes.Contains(cvtestType))
            {
                return new List<ITest>();
            }
            List<ITest> cvTests = sample.Tests.Where((t) => t.Type == cvtestType
                && t.InstrumentType == InstrumentType.CVSlideScanner)
                .ToList();
            if (cvTests.Count <= 0)
            {
                return cvTests;
            }

            int cvTestCount = cvTests.Count;
            SampleState reportState = SampleState.None;
            try
            {
                // The state checked is that of the report type ThirdPartyScanning belongs to.
                reportState = sample.GetReportState(cvtestType.GetReport());
                bool isAuditedReport = reportState.IsAudited();
                if (!isAuditedReport)
                {
                    return new List<ITest>();
                }
                return cvTests;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("SignCV:finished, has {0} cv tests at report state {1}.",
                    cvTestCount, reportState);
            }
        }

        /// <summary>
        /// Audits with the current time, taking the sample from the first report's owner; with no
        /// reports the internal overload returns an empty map.
        /// </summary>
        public Dictionary<ReportType, OperateResult> Audit(UserAuditMethod method, string auditer,
            string version, Dictionary<SystemAutoRemarkType, string> remarkDic, ISampleHistory history, params IReport[] reports)
        {
            ISample sample = reports.Length <= 0 ? null : reports[0].Owner;
            return Audit(sample, method, auditer, DateTimeHelper.Now, version, remarkDic, history, reports);
        }

        /// <summary>
        /// Audits part of a report's parameters, then records a PartialAudit history entry with the
        /// report type and the non-empty analysis modes joined. Invalid input returns
        /// InternalState; a non-True result from the sample is returned without touching history; a
        /// failed history update is only logged and True is still returned. Non-critical exceptions
        /// are logged and return InternalState.
        /// </summary>
        public OperateResult PartialAudit(ISampleHistory history, IReport report,
            string version, string auditer, DateTime auditTime, List<string> analyzeModes,
            Dictionary<string, Parameters> parameters)
        {
            try
            {
                ISample sample = report == null ? null : report.Owner;
                if (null == sample || String.IsNullOrEmpty(auditer) || null == history || null == parameters)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ReportService.PartialAudit:invalid input, sample is {0}, auditer is {1}",
                        sample, auditer
                        );
                    return OperateResult.InternalState;
                }

                OperateResult opResult = sample.PartialAudit(auditer, version, parameters);
                if (OperateResult.True != opResult)
                {
                    return opResult;
                }

                bool historyUpdated = history.UpdateResult(new HistoryActionDetail(report.Type,
                        AnalyzeModeWords.JoinMode((analyzeModes.Where(m => !string.IsNullOrEmpty(m)).ToArray()))),
                    SampleDoneAction.PartialAudit, auditer, auditTime);
                GenericLogger<TraceLogger>.RecordInfoIf(!historyUpdated,
                    "ReportService.PartialAudit:update history fail, sample is {0}, opresult is {1}.",
                    sample, opResult);
                return opResult;
            }
            catch (System.Exception error)
            {
                GenericLogger<TraceLogger>.RecordInfo(error);
                if (ExceptionHelper.IsCritialException(error))
                {
                    throw;
                }
                return OperateResult.InternalState;
            }
        }

        /// <summary>
        /// Flattens per-type alert lists into one list in the fixed alarm order: all TestType
        /// values are filtered to those supporting alarms and sorted by GetAlarmOrder, and
        /// dictionary types that do not support alarms are dropped. For example, if GetAlarmOrder
        /// ranks BloodRoutine before Crp, {Crp: [a], BloodRoutine: [b, c]} becomes [b, c, a]. Null
        /// or empty input returns a new empty list.
        /// </summary>
        public List<AbnormalAlert> GetOrderedAbnormalAlerts(Dictionary<TestType, List<AbnormalAlert>> typeAlertDic)
        {
            if (null == typeAlertDic || 0 == typeAlertDic.Count)
            {
                return new List<AbnormalAlert>();
            }

            // 提取所有可以报警的检测类型
            List<TestType> alarmableTypes =
                Enum.GetValues(typeof(TestType)).Cast<TestType>().Where((p) => { return TestTypeHelper.IsSupportAlarm(p); }).ToList();
            // OrderBy is stable, so types with equal alarm order keep the order Enum.GetValues
            // returned.
            List<TestType> orderedAlarmableTypes = alarmableTypes.OrderBy((t) => { return TestTypeHelper.GetAlarmOrder(t); }).ToList();

            // 根据检测类型的固定顺序，拼装所有的报警列表。
            List<AbnormalAlert> alarms = new List<AbnormalAlert>();
            foreach (TestType type in orderedAlarmableTypes)
            {
                List<AbnormalAlert> typedAlerts = typeAlertDic.ContainsKey(type) ? typeAlertDic[type] : null;
                if (null == typedAlerts || 0 >= typedAlerts.Count)
                {
                    continue;
                }
                alarms.AddRange(typedAlerts);
            }
            return alarms;
        }
        #endregion

        #region 私有方法

        #region 私有方法 - 审核样本

        /// <summary>
        /// Audits the reports on the concrete Sample and adds a history entry for each report that
        /// now has an audit time and a True result. The returned map is keyed by the report types
        /// in the sample's audit result, not the requested ones. Invalid input and non-critical
        /// exceptions map every requested type to InternalState.
        /// </summary>
        internal Dictionary<ReportType, OperateResult> Audit(ISample sample, UserAuditMethod method,
            string auditer, DateTime auditTime, string version, Dictionary<SystemAutoRemarkType, string> remarkDic, ISampleHistory history, params IReport[] reports)
        {
            // Collected before the try block so both failure paths can answer for every requested
            // type.
            ReportType[] reportTypes = reports.Select(r => r.Type).ToArray();
            try
            {
                Sample realSample = sample as Sample;
                if (null == realSample || String.IsNullOrEmpty(auditer) || null == history)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ReportService.Audit:invalid input, sample is {0}, auditer is {1}",
                            sample, auditer
                            );
                    return reportTypes.ToDictionary(t => t, t => OperateResult.InternalState);
                }

                Dictionary<ReportType, ReportAuditOperateResult> auditRes =
                    realSample.Audit(method, auditer, auditTime, version, remarkDic, reportTypes);
                foreach (KeyValuePair<ReportType, ReportAuditOperateResult> resPair in auditRes)
                {
                    Report report = realSample.GetReportInternal(resPair.Key);
                    ReportAuditInfo auditInfo = null == report ? null : report.AuditInfo;
                    ReportAuditOperateResult opRes = resPair.Value;
                    if (null == report || null == auditInfo)
                    {
                        continue;
                    }

                    // 更新样本历史
                    if (auditInfo.AuditTime.HasValue
                        && (OperateResult.True == opRes.OpResult))
                    {
                        // The state after audit picks the history action: ManualAudited records
                        // ManualAudit, WaitMicroCheckAudit records ToMicroAudit, and any other
                        // state records UnAudit.
                        SampleState sampleState = resPair.Value.StateAfterAudit;
                        SampleDoneAction historyAction = SampleDoneAction.UnAudit;
                        switch (sampleState)
                        {
                            case SampleState.ManualAudited:
                                historyAction = SampleDoneAction.ManualAudit;
                                break;
                            case SampleState.WaitMicroCheckAudit:
                                historyAction = SampleDoneAction.ToMicroAudit;
                                break;
                            default:
                                historyAction = SampleDoneAction.UnAudit;
                                break;
                        }

                        // Modes are ordered by test type and empty ones dropped before joining, so
                        // the history text does not depend on the order of tests in the report.
                        string[] analyzeModes = report.CurrentTests.OrderBy((t) => t.Type).Select((t) => t.ModeAnalyzed).Where((t) => !String.IsNullOrEmpty(t)).ToArray();
                        bool updatedHistory = history.UpdateResult(
                            new HistoryActionDetail(resPair.Key, AnalyzeModeWords.JoinMode(analyzeModes)), historyAction,
                            auditInfo.Auditer, auditInfo.AuditTime.Value);
                        GenericLogger<TraceLogger>.RecordInfoIf(!updatedHistory,
                        "ReportService.Audit:update history fail, sample is {0}, report is {1}, opresult is {2}.",
                        sample, report, opRes);
                    }
                }

                return auditRes.ToDictionary(p => p.Key, p => p.Value.OpResult);
            }
            catch (System.Exception error)
            {
                GenericLogger<TraceLogger>.RecordInfo(error);
                if (ExceptionHelper.IsCritialException(error))
                {
                    throw;
                }
                return reportTypes.ToDictionary(t => t, t => OperateResult.InternalState);
            }
        }

        #endregion

        #region 私有方法 - ToAnalyzerResults

        // 实现为静态方法，是为了避免初始化类时，发生异常。
        private static AnalyzerResult ToAnalyzerResult(ITest rbTest, SampleInfo sampleInfo)
        {
            // Builds a blood routine result with placeholder patient, audit, formatting and expand
            // info. Any other test type returns null; a failed cast or constructor is logged and
            // gives null unless ExceptionHelper deems it critical.
            if (null == rbTest || null == sampleInfo || TestType.BloodRoutine != rbTest.Type)
            {
                return null;
            }

            try
            {
                return new AnalyzerResult(
                    (AnalyseInfo)rbTest.AnalyseInfo, sampleInfo,
                    new PatientInfo(), new ReportAuditInfo(),
                    rbTest.Parameters, rbTest.FlagAlarms, rbTest.GraphData,
                    new AnalyzerResultFormattingParam(), new SampleExpandInfo());
            }
            catch (System.Exception error)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(error);
                if (ExceptionHelper.IsCritialException(error))
                {
                    throw;
                }
                return null;
            }
        }

        // 实现为静态方法，是为了避免初始化类时，发生异常。
        private static AnalyzerSaaResult ToSaaAnalyzerResult(ITest saaTest, SampleInfo sampleInfo)
        {
            // Same pattern for SAA tests, whose analysis info is cast to AnalyseInfo.
            if (null == saaTest || null == sampleInfo || TestType.SAA != saaTest.Type)
            {
                return null;
            }

            try
            {
                return new AnalyzerSaaResult(
                    sampleInfo, saaTest.Parameters, saaTest.FlagAlarms,
                    (AnalyseInfo)saaTest.AnalyseInfo);
            }
            catch (System.Exception error)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(error);
                if (ExceptionHelper.IsCritialException(error))
                {
                    throw;
                }
                return null;
            }
        }

        // 实现为静态方法，是为了避免初始化类时，发生异常。
        private static AnalyzerCrpResult ToCrpAnalyzerResult(ITest crpTest, SampleInfo sampleInfo)
        {
            // Same pattern for CRP tests; here the analysis info must be a CrpAnalyseInfo.
            if (null == crpTest || null == sampleInfo || TestType.Crp != crpTest.Type)
            {
                return null;
            }

            try
            {
                return new AnalyzerCrpResult(
                    sampleInfo, crpTest.Parameters, crpTest.FlagAlarms,
                    (CrpAnalyseInfo)crpTest.AnalyseInfo);
            }
            catch (System.Exception error)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(error);
                if (ExceptionHelper.IsCritialException(error))
                {
                    throw;
                }
                return null;
            }
        }

        // 实现为静态方法，是为了避免初始化类时，发生异常。
        private static AnalyzerSmearResult ToAnalyzerSmearResult(ITest smrTest, SampleInfo sampleInfo)
        {
            // Same pattern for smear tests, using the test's smear result and a SmearAnalyseInfo.
            if (null == smrTest || null == sampleInfo || TestType.Smear != smrTest.Type)
            {
                return null;
            }

            try
            {
                return new AnalyzerSmearResult(
                    sampleInfo, smrTest.SmearResult, (SmearAnalyseInfo)smrTest.AnalyseInfo);
            }
            catch (System.Exception error)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(error);
                if (ExceptionHelper.IsCritialException(error))
                {
                    throw;
                }
                return null;
            }
        }

        #endregion

        #region 私有方法 - 自定义参数计算

        /// <summary>
        /// Converts the formula to postfix and checks that each variable in it can be read from the
        /// sample in its current unit. The postfix list is returned through the out argument even
        /// when a variable fails, and stays null for null inputs or a failed conversion.
        /// Non-critical exceptions, including an unsupported value type from
        /// InterpretParameterVariable, give false.
        /// </summary>
        private bool CheckCustomParamValid(ISample sample, IList<ExpressionElement> formulaExpression, Dictionary<String, String> currentParamUnit, out IList<ExpressionElement> postfixExpression)
        {
            postfixExpression = null;
            if (null == sample || null == formulaExpression || null == currentParamUnit)
            {
                return false;
            }
            try
            {
                // convert to postfix expression
                postfixExpression = ExpressionCalculateHelper.ConvertToPostfixExpression(formulaExpression);
                if (
                    !this.CheckParameterVariableValid(
                     sample, postfixExpression.Where((postfix) => postfix.Type == ExpressionElementType.Variable), currentParamUnit))
                {
                    return false;
                }
                return true;
            }
            catch (System.Exception error)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(error);
                if (ExceptionHelper.IsCritialException(error))
                {
                    throw;
                }
                return false;
            }
        }

        /// <summary>
        /// Resolves a formula variable to a number or text element: the ID is mapped to a parameter
        /// name, the unit looked up in currentParamUnit, and the sample's result read in that unit.
        /// A name absent from currentParamUnit yields the default pair, so a null unit reaches
        /// GetsParameter. Unknown tags or missing parameters return null; a result that is neither
        /// double nor string, including null, throws InvalidOperationException.
        /// </summary>
        internal ExpressionElement InterpretParameterVariable(ISample sample, VariableExpressionElementValue variable, Dictionary<String, String> currentParamUnit)
        {
            if (null == sample || null == variable || null == currentParamUnit)
            {
                return null;
            }

            string tag = variable.ID;
            string paramName = String.Empty;
            bool succ = ExpressionVariableWords.GetsParamName(tag, out paramName);
            if (!succ)
            {
                return null;
            }

            string unit = currentParamUnit.Where(p => p.Key == paramName).FirstOrDefault().Value;
            ParameterResult paramRes = sample.GetsParameter(paramName, unit);
            if (null == paramRes)
            {
                return null;
            }

            object value = paramRes.Result;
            if (value is double)
            {
                return new ExpressionElement(ExpressionElementType.Number, value);
            }
            else if (value is string)
            {
                return new ExpressionElement(ExpressionElementType.Text, value);
            }
            else
            {
                throw new InvalidOperationException("Parameter result not supported.");
            }
        }

        /// <summary>
        /// Returns true only when every variable resolves; elements whose value is not a
        /// VariableExpressionElementValue are ignored, an empty sequence gives true, and checking
        /// stops at the first unresolved variable. Each variable is read from the sample here and
        /// again during calculation.
        /// </summary>
        internal bool CheckParameterVariableValid(ISample sample, IEnumerable<ExpressionElement> variableExpressionElements, Dictionary<String, String> currentParamUnit)
        {
            List<VariableExpressionElementValue> vars =
                variableExpressionElements.Select(
                delegate(ExpressionElement element)
                {
                    return element.Val as VariableExpressionElementValue;
                }
                ).ToList();
            vars.RemoveAll(var => null == var);

            bool valid = true;
            foreach (VariableExpressionElementValue var in vars)
            {
                if (null == this.InterpretParameterVariable(sample, var, currentParamUnit))
                {
                    valid = false;
                    break;
                }
            }
            return valid;
        }

        /// <summary>
        /// Evaluates the postfix formula with an interpreter that resolves each variable through
        /// InterpretParameterVariable for this sample and unit map. Null inputs return null, which
        /// the caller turns into the invalid-value text; a non-critical exception returns that text
        /// directly.
        /// </summary>
        private object CalculateSingleCustomParam(ISample sample, Dictionary<String, String> currentParamUnit,
            IList<ExpressionElement> postfixExpression)
        {
            ExpressionCalculateHelper.VariableElementInterpreter interpreter = null;
            if (null == sample || null == postfixExpression || null == currentParamUnit)
            {
                return null;
            }
            try
            {
                if (null == interpreter)
                {
                    interpreter = new ExpressionCalculateHelper.VariableElementInterpreter(
                        (variable) => this.InterpretParameterVariable(sample, variable, currentParamUnit)
                        );
                }
                return ExpressionCalculateHelper.Calculate(interpreter, postfixExpression);
            }
            catch (System.Exception error)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(error);
                if (ExceptionHelper.IsCritialException(error))
                {
                    throw;
                }
                return ParamConstValues.Instance.InvalidParamValueText;
            }
        }

        #endregion

        #region 私有方法 - 样本自动打印相关

        /// <summary>
        /// Raises SampleResultArrived or SampleResultAudited through DelegateHelper with a null
        /// sender. Samples without an identifier are dropped and other auto-print types are
        /// ignored; the micro-check event is raised by NotifySampleWaitMicro itself.
        /// </summary>
        private void OnSampleResultNotified(AutoPrintType autoPrintType,
            ISample sample, ReportType reportType, List<string> testIdentifiers)
        {
            if (null == sample || String.IsNullOrEmpty(sample.SampleIdentifier))
            {
                return;
            }
            AutoPrintSampleInfo eventArgs = null;

            if (AutoPrintType.SampleArrived == autoPrintType)
            {
                // 样本报告已到达
                eventArgs = new AutoPrintSampleInfo(AutoPrintType.SampleArrived,
                    sample.SampleIdentifier, reportType, testIdentifiers);
                DelegateHelper.RaiseEvent(this.SampleResultArrived, null,
                    new SampleAutoPrintEventArgs(eventArgs, sample));

                return;
            }
            else if (AutoPrintType.SampleAudited == autoPrintType)
            {
                // 样本报告已审核
                eventArgs = new AutoPrintSampleInfo(AutoPrintType.SampleAudited,
                    sample.SampleIdentifier, reportType, testIdentifiers);
                DelegateHelper.RaiseEvent(this.SampleResultAudited, null,
                    new SampleAutoPrintEventArgs(eventArgs, sample));

                return;
            }
        }

        #endregion

        /// <summary>
        /// Maps each convertible test type to its static converter; ToAnalyzerResults skips types
        /// without an entry, such as ThirdPartyScanning. Being declared before instance, it is
        /// filled before the singleton is created.
        /// </summary>
        private static Dictionary<TestType, Func<ITest, SampleInfo, AnalyzerResultBase>> analyzerResultCreators =
            CollectionAdditory.CreateDictionary<TestType, Func<ITest, SampleInfo, AnalyzerResultBase>>(
            TestType.BloodRoutine, new Func<ITest, SampleInfo, AnalyzerResultBase>(ToAnalyzerResult),
            TestType.Crp, new Func<ITest, SampleInfo, AnalyzerResultBase>(ToCrpAnalyzerResult),
            TestType.Smear, new Func<ITest, SampleInfo, AnalyzerResultBase>(ToAnalyzerSmearResult),
            TestType.SAA, new Func<ITest, SampleInfo, AnalyzerResultBase>(ToSaaAnalyzerResult)
            );

        /// <summary>
        /// Replaces the WBC result's category list with one entry per observed category, copying
        /// type and measurement and taking one image per frame; a category without frames gets a
        /// null image list.
        /// </summary>
        private void CreateAnalyzerThirdPartyScanningCellCategory(AnalyzerThirdPartyScanningWbcResult wbcResult,
            List<IThirdPartyScanningCellCategory> cellCategories)
        {
            if (wbcResult == null || cellCategories == null)
            {
                return;
            }
            var categories = new List<AnalyzerThirdPartyScanningCellCategory>();
            cellCategories.ForEach(c => categories.Add(new AnalyzerThirdPartyScanningCellCategory()
            {
                Type = c.Type,
                Measurement = c.Measurement,
                Images = c.Frames != null ? c.Frames.Select(t => t.Image).ToList() : null
            }));
            wbcResult.Categories = categories;
        }
        #endregion

        #region IReportService

        /// <summary>
        /// IReportService对象实例。
        /// </summary>
        public static IReportService Instance
        {
            // The singleton created by the static initializer; GetCurrentRefGroups calls back
            // through it.
            get { return instance; }
        }
        #endregion

        #region 成员变量

        /// <summary>
        /// In milliseconds; CheckAndLogLongOperation logs a step whose elapsed time is at least
        /// this.
        /// </summary>
        private const long LongTimeThreshold = 2000L;

        /// <summary>
        /// Passed as both constructor arguments of the lock cache.
        /// </summary>
        private static int addSampleLockCount = 24;

        /// <summary>
        /// Declared after addSampleLockCount, hemaProtocolParamAttributes and
        /// analyzerResultCreators, so all three are already set when this instance and its field
        /// initializers are created.
        /// </summary>
        private static ReportService instance = new ReportService();

        // 检验报告配置信息
        private ReportServiceSetting setting = new ReportServiceSetting();

        #endregion

    }//end of ReportService

}//end of namespace
