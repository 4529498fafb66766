/*
 * Routes analyzer, LIS, scheduler and service events into sample, tube, QC and consistency-sample
 * handling for automatic analysis. One shared object is reached through Instance. Init checks a
 * signature, subscribes handlers on each analyzer in the activated list and on the LIS, report,
 * rule, work-day, config and consistency services, and schedules a periodic out-of-date tube
 * check; Uninit removes the subscriptions and cancels that task. Order queries are classified as
 * consistency or ordinary and handled by a TubeOrderingState subclass. Arriving results get a
 * HandingResultState subclass whose HandleAndMergeResult runs before DirectTransmit. Most handlers
 * write a trace in a finally block and swallow non-critical exceptions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 自动分析应用
    /// </summary>
    public class AutoAnalyzeApp
    {
        #region 常量定义
        /// <summary>
        /// Key under which CasualWorkersService must hold an ActionCasualWorker. HandleXBResult
        /// looks the worker up by this name. When no worker is registered under it, XB handling is
        /// skipped with a trace and is not run inline.
        /// </summary>
        private const string handleXBResultsActionWorkerName = "handleXBResultsActionWorkerName";
        #endregion
        #region 成员变量
        /// <summary>
        /// 单例实例
        /// </summary>
        private static AutoAnalyzeApp instance;

        /// <summary>
        /// 处理过期的管子检查任务
        /// </summary>
        private SchedulingTask resolvingOutOfDateTubeTask = null;
        #endregion

        #region 临时代码
        /// <summary>
        /// Subscribes the four consistency-sample handlers and is called as the last step of
        /// RegisterEvent. These += calls have no preceding -=, so each extra RegisterEvent call
        /// without an UnRegisterEvent adds another subscription.
        /// </summary>
        private void ResgisterConsistencyEvents()
        {
            ConsistencyGroupService.Instance.PrepareQueryingOrderConsistencySample += OnConsistencyGroupServicePrepareQueryingOrderSample;
            ConsistencyGroupService.Instance.OrderingConsistencySample += OnConsistencyGroupServiceOrderingSample;
            ConsistencyGroupService.Instance.FindCorrectSample += OnConsistencyGroupServiceFindCorrectSample;
            ConsistencyGroupService.Instance.PrepareResultArrivingConsistencySample += OnConsistencyGroupServicePrepareResultArrivingSample;
        }

        /// <summary>
        /// Mirror of ResgisterConsistencyEvents, called as the last step of UnRegisterEvent. It
        /// removes the same four handlers it added.
        /// </summary>
        private void UnregisterConsistencyEvents()
        {
            ConsistencyGroupService.Instance.PrepareQueryingOrderConsistencySample -= OnConsistencyGroupServicePrepareQueryingOrderSample;
            ConsistencyGroupService.Instance.OrderingConsistencySample -= OnConsistencyGroupServiceOrderingSample;
            ConsistencyGroupService.Instance.FindCorrectSample -= OnConsistencyGroupServiceFindCorrectSample;
            ConsistencyGroupService.Instance.PrepareResultArrivingConsistencySample -= OnConsistencyGroupServicePrepareResultArrivingSample;
        }

        /// <summary>
        /// Supplies the consistency sample for an order query. It reuses a stored sample that
        /// matches the sample ID, tube position and creation time; otherwise it creates a querying
        /// sample and stores it. The group found by ID and position is attached in both cases and
        /// may be null. hasError only feeds the trace.
        /// </summary>
        private void OnConsistencyGroupServicePrepareQueryingOrderSample(object sender, QueryingConsistencySamplePrepareEventArgs e)
        {
            IConsistencySampleRepository reps = null;
            IConsistencySample queryRes = null;
            IConsistencyGroup group = null;
            bool addRes = false;
            bool hasError = false;
            try
            {
                AnalyzerQuery query = e.Query;
                queryRes = ConsistencySamplesQuerier.MasterInstance.FindConsistencySample(query.SampleID, query.TubePosition, e.CreateTime);
                group = ConsistencySamplesQuerier.MasterInstance.FindConsistencyGroup(query.SampleID, query.TubePosition);
                // An existing sample short-circuits the creation path. The finally still writes
                // the trace, with reps null and addRes false.
                if (null != queryRes)
                {
                    e.ConsistencySample = queryRes;
                    e.ConsistencyGroup = group;
                    return;
                }

                // Reached only when no stored sample matches. Without a repository nothing is
                // created, and this handler leaves e.ConsistencySample and e.ConsistencyGroup
                // unset.
                reps = RepositoryFactory.GetRepository(typeof(IConsistencySample)) as IConsistencySampleRepository;
                if (null == reps)
                {
                    hasError = true;
                    return;
                }

                IConsistencySample reqRes = ConsistencySampleFactory.Instance.CreateQueringSample(e.CreateTime, query);
                // The new sample is handed back through e even when Add reports failure. The
                // failure shows up only as hasError in the trace.
                addRes = reps.Add(reqRes);
                e.ConsistencySample = reqRes;
                e.ConsistencyGroup = group;
                hasError = hasError || !addRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencyAnalyzeApp.OnConsistencyGroupServicePrepareQueryingOrderSample: e is {0}, reps is {1}, queryRes is {2}, group is {3}, addRes is {4}, hasError is {5}.", e, reps, queryRes, group, addRes, hasError);
            }
        }

        /// <summary>
        /// Builds the analyzer response for a consistency sample. It passes the query, the tube,
        /// the sample's creation time and the full current list of consistency groups to
        /// AnalyzeService. e.Sample must be non-null, since its CreateTime is read.
        /// </summary>
        private void OnConsistencyGroupServiceOrderingSample(object sender, ConsistencySampleOrderEventArgs e)
        {
            AnalyzerQuery query = e.Query;
            ITube tube = e.Tube;
            IConsistencySample sample = e.Sample;
            List<IConsistencyGroup> consistencyGroups = ConsistencySamplesQuerier.MasterInstance.GetConsistencyGroups();
            AnalyzerResponse order = AnalyzeService.Instance.QueryConsistencyOrder(query, tube, sample.CreateTime, consistencyGroups);
            e.Order = order;
        }

        /// <summary>
        /// Finds the consistency sample by tube position alone; a null tube gives a null position.
        /// When no sample is found, the group lookup is made with an empty sample ID, and both
        /// results are written back to e.
        /// </summary>
        private void OnConsistencyGroupServiceFindCorrectSample(object sender, ConsistencySamplePrepareEventArgs e)
        {
            IConsistencySample queryRes = null;
            string sampleId = string.Empty;
            try
            {
                TubePosition tubePosition = e.Tube == null ? null : e.Tube.Position;
                queryRes = ConsistencySamplesQuerier.MasterInstance.FindConsistencySampleByPosition(tubePosition);
                e.ConsistencySample = queryRes;
                sampleId = queryRes == null ? string.Empty : queryRes.SampleID;
                e.ConsistencyGroup = ConsistencySamplesQuerier.MasterInstance.FindConsistencyGroup(sampleId, tubePosition);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencyAnalyzeApp.OnConsistencyGroupServiceFindCorrectSample:finished, queryRes={0}, e={1}", queryRes, e);
            }
        }

        /// <summary>
        /// Same reuse-or-create pattern as the order path, keyed by the results' sample ID, tube
        /// position and analyze time. Null results leave e untouched and only log. A new sample is
        /// built with CreateResultMatchingSample from the results' SampleInfo.
        /// </summary>
        private void OnConsistencyGroupServicePrepareResultArrivingSample(object sender, ConsistencyResultArrivingPrepareEventArgs e)
        {
            IConsistencySampleRepository reps = null;
            IConsistencySample queryRes = null;
            IConsistencyGroup group = null;
            AnalyzerResults results = null;
            bool addRes = false;
            bool hasError = false;
            try
            {
                results = e.Results;
                if (null == results)
                {
                    return;
                }

                queryRes = ConsistencySamplesQuerier.MasterInstance.FindConsistencySample(results.SampleInfo.SampleID, results.TubePosition, results.AnalyzeTime);
                group = ConsistencySamplesQuerier.MasterInstance.FindConsistencyGroup(results.SampleInfo.SampleID, results.TubePosition);
                if (null != queryRes)
                {
                    e.ConsistencySample = queryRes;
                    e.ConsistencyGroup = group;
                    return;
                }

                reps = RepositoryFactory.GetRepository(typeof(IConsistencySample)) as IConsistencySampleRepository;
                if (null == reps)
                {
                    hasError = true;
                    return;
                }

                IConsistencySample reqRes = ConsistencySampleFactory.Instance.CreateResultMatchingSample(results.SampleInfo);
                addRes = reps.Add(reqRes);
                e.ConsistencySample = reqRes;
                e.ConsistencyGroup = group;
                hasError = hasError || !addRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencyAnalyzeApp.OnConsistencyGroupServicePrepareResultArrivingSample: e is {0}, reps is {1}, queryRes is {2}, group is {3}, addRes is {4}, hasError is {5}.", e, reps, queryRes, group, addRes, hasError);
            }
        }
        #endregion
        #region 公共接口
        /// <summary>
        /// Private, so the only instance is the one the Instance getter creates.
        /// </summary>
        private AutoAnalyzeApp()
        {
        }

        /// <summary>
        /// 接口对象实例
        /// </summary>
        public static AutoAnalyzeApp Instance
        {
            get
            {
                // The first access creates the instance, and every later access returns that same
                // object.
                if (null == instance)
                {
                    instance = new AutoAnalyzeApp();
                }
                return instance;
            }
        }

        /// <summary>
        /// 自动分析初始化
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1853:UnnecessaryExceptionHandling")]
        public bool Init()
        {
            // There is no catch, so an exception from any step skips the steps after it and
            // propagates to the caller. True is returned only when all three steps finished. The
            // order is signature check, then event registration, then the scheduled task. The
            // finally writes the trace in both cases.
            try
            {
                ApplicationsHelper.CheckAndCorrectSpecialisSignature();
                RegisterEvent();
                AddResolvingTubeSchedulingTask();
                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.Init:finished.");
            }
        }

        /// <summary>
        /// 结束自动分析
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1853:UnnecessaryExceptionHandling")]
        public bool Uninit()
        {
            try
            {
                // Subscriptions are removed before the scheduled task is cancelled and awaited. As
                // with Init, true is returned only if both steps finish without an exception.
                UnRegisterEvent();
                RemoveResolvingTubeSchedulingTask();
                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.Uninit:finished.");
            }
        }

        #endregion
        #region 非公共接口
        private void RegisterEvent()
        {
            // Each analyzer in the activated list gets its full set of handlers.
            // RegisterAnalyzerEvents unsubscribes first, so a repeated call does not double them.
            List<IAnalyzer> analyzers = AnalyzerActivateService.Instance.Analyzers;
            analyzers.ForEach(a => RegisterAnalyzerEvents(a));

            ILis lis = LisActivateService.Instance.ActiveLis;
            if (null != lis)
            {
                // Remove-then-add leaves exactly one OnLisResultArrived subscription on the active
                // LIS, even if RegisterEvent runs more than once. A missing LIS is only logged,
                // and the rest of the registration continues.
                lis.ResultArrived -= OnLisResultArrived;
                lis.ResultArrived += OnLisResultArrived;
            }
            else
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.RegisterEvent lis is null");
            }
            // The Renewing and Renewed handlers move the per-analyzer handlers from the outgoing
            // analyzer list to the new one. This keeps the subscriptions in step with
            // AnalyzerActivateService.
            AnalyzerActivateService.Instance.AnalyzersRenewing += OnAnalyzersRenewing;
            AnalyzerActivateService.Instance.AnalyzersRenewed += OnAnalyzersRenewed;

            AnalyzeService.Instance.CheckRelateSampleValidation += OnCheckRelateSampleValidtion;

            WorkDayService.Instance.WorkDayChanged += OnWorkDayChanged;

            RuleRouteService.Instance.RuleCalculateResolvedState += OnRuleCalculateResolvedState;
            RuleRouteService.Instance.Runned += OnRuleRunned;

            // These service subscriptions use plain +=, unlike the LIS and analyzer ones, so they
            // rely on each RegisterEvent being paired with one UnRegisterEvent.
            AnalyzerEventsListener.Instance.TubeDispatched += OnTubeDispatched;
            ConfigProvider.ConfigUpdated += OnConfigUpdated;

            // These handlers answer ReportService's preparation and ordering events by filling the
            // event args with samples, histories, responses and tube orders.
            ReportService.Instance.PrepareQueryingOrderSample += OnReportServicePrepareQueryingOrderSample;
            ReportService.Instance.PreparingSampleHistory += OnReportServicePreparingSampleHistory;
            ReportService.Instance.OrderingSample += OnReportServiceOrderingSample;
            ReportService.Instance.ReorderingSample += OnReportServiceReorderingSample;
            ReportService.Instance.PrepareResultArrivingSample += OnReportServicePrepareResultArrivingSample;
            ReportService.Instance.OrderingInvalidSample += OnReportServiceOrderingInvalidSample;

            ResgisterConsistencyEvents();
        }

        /// <summary>
        /// The field is cleared before the task is cancelled, so a second call during or after
        /// cancellation sees null and does nothing. CancelAndWaitExit is called before the task is
        /// removed from the scheduler.
        /// </summary>
        private void RemoveResolvingTubeSchedulingTask()
        {
            SchedulingTask task = resolvingOutOfDateTubeTask;
            resolvingOutOfDateTubeTask = null;
            if (null != task)
            {
                task.CancelAndWaitExit();
                TaskScheduler.Instance.RemoveTask(task);
            }
        }

        private void AddResolvingTubeSchedulingTask()
        {
            // Removing first means a repeated Init replaces the existing task instead of leaving
            // two of them.
            RemoveResolvingTubeSchedulingTask();
            // A default TimeSpan has zero length. How a zero interval is repeated is decided by
            // TaskScheduler.
            TimeSpan interval = new TimeSpan();
            resolvingOutOfDateTubeTask = TaskScheduler.Instance.AddTask("ResolvingOutOfDateTube", null, OnResolvingTube, interval);
        }

        /// <summary>
        /// Scheduler callback. The task argument is unused, and all the work is in
        /// CheckAndResolveOutOfDateTubes.
        /// </summary>
        private void OnResolvingTube(SchedulingTask task)
        {
            //  一个每隔一定周期检查一次试管跨班的自动分析，对分析完成但过跨班的试管做废弃处理。
            CheckAndResolveOutOfDateTubes();
        }

        /// <summary>
        /// Shared by the scheduled task and OnConfigUpdated. It does nothing unless DirectTransmit
        /// is on. When it is on, every activated analyzer is asked to resolve out-of-date tubes
        /// against a deadline of the current day's midnight. Example: a call at 14:30 uses 00:00 of
        /// the same day as the deadline.
        /// </summary>
        private void CheckAndResolveOutOfDateTubes()
        {
            ServerTransmitConfig cfg = null;
            DateTime now = DateTimeHelper.Now;
            bool isSuccess = false;
            try
            {
                cfg = ConfigProvider.New<ServerTransmitConfig>();

                bool directTransmit = cfg.TransmitInfo.DirectTransmit;
                // Having DirectTransmit off counts as success, so the trace records isSuccess true
                // with no analyzer touched.
                if (!directTransmit)
                {
                    isSuccess = true;
                    return;
                }

                DateTime deadline = now.Date;
                List<IAnalyzer> analyzers = AnalyzerActivateService.Instance.Analyzers;
                analyzers.ForEach(a => a.ResolveOutOfDateTubes(deadline));

                isSuccess = true;
            }
            finally
            {
                // isSuccess stays false only when an exception escapes, since there is no catch.
                // The exception still propagates to the scheduler or to OnConfigUpdated's caller.
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.CheckAndResolveOutOfDateTubes:finished, cfg is {0}, now is {1}, isSuccess is {2}.", cfg, now, isSuccess);
            }
        }

        /// <summary>
        /// Raised before the analyzer list is replaced. Unsubscribing from the outgoing analyzers
        /// stops their events from reaching this class after the renewal.
        /// </summary>
        private void OnAnalyzersRenewing(object sender, RenewingAnalyzersEventArgs e)
        {
            try
            {
                List<IAnalyzer> olds = e.OldAnalyzers;
                olds.ForEach(a => UnregisterAnalyzerEvents(a));
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.OnAnalyzerRenewing:finished.");
            }
        }

        /// <summary>
        /// Reads the activated list again after renewal instead of using event data, and subscribes
        /// each analyzer in it.
        /// </summary>
        private void OnAnalyzersRenewed(object sender, EventArgs e)
        {
            try
            {
                List<IAnalyzer> analyzers = AnalyzerActivateService.Instance.Analyzers;
                analyzers.ForEach(a => RegisterAnalyzerEvents(a));
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.OnAnalyzerRenewed:finished.");
            }
        }

        /// <summary>
        /// Only a change to NET_CONNECT triggers work: the special carrier order is synced to the
        /// reconnected analyzer. A sender that is not an analyzer is ignored but still traced.
        /// </summary>
        private void OnAnalyzerNetStateChanged(object sender, NetStateEventArgs e)
        {
            try
            {
                IAnalyzer analyzer = sender as IAnalyzer;
                if (null == analyzer)
                {
                    return;
                }
                if (e.NetState.NetState == CommportGenericNativeDefine.NetState.NET_CONNECT)
                {
                    ConsistencyGroupService.Instance.SyncSpecialCarrierOrder(analyzer);
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.OnAnalyzerConnected: finished! sender is {0}, e is {1}", sender, e);
            }
        }

        /// <summary>
        /// Records which QC analyse modes an A1c instrument supports, keyed by its serial number.
        /// The trace is written only when the update did not succeed, which includes a null e.
        /// </summary>
        private void OnA1cIvdCapabilityArrived(object sender, DataCenterHandleA1cIvdCapabilityArrivedEventArgs e)
        {
            var isOK = false;
            try
            {
                if (e == null)
                {
                    return;
                }
                //根据质控测试模式更新该仪器质控能力
                var evt = e.Capability;
                var qcAnalyzeModes = NativeCommportConvertor.ToAnalyzeModes(evt.QCAnalyseModes);
                isOK = QCOperateService.Instance.UpdateA1cSupportQCChannel(evt.Serialno, qcAnalyzeModes);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isOK, "AutoAnalyzeApp.OnA1cIvdCapabilityArrived: finished! sender is {0}, e is {1}", sender, e);
            }
        }

        /// <summary>
        /// Reverse of RegisterEvent. It unsubscribes the analyzers that are in the activated list
        /// at the time of the call, detaches the LIS handler, and removes the service and
        /// consistency subscriptions.
        /// </summary>
        private void UnRegisterEvent()
        {
            List<IAnalyzer> analyzers = AnalyzerActivateService.Instance.Analyzers;
            analyzers.ForEach(a => UnregisterAnalyzerEvents(a));
            ILis lis = LisActivateService.Instance.ActiveLis;
            if (null != lis)
            {
                lis.ResultArrived -= OnLisResultArrived;
            }
            else
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.UnRegisterEvent lis is null");
            }
            AnalyzerActivateService.Instance.AnalyzersRenewing -= OnAnalyzersRenewing;
            AnalyzerActivateService.Instance.AnalyzersRenewed -= OnAnalyzersRenewed;

            AnalyzeService.Instance.CheckRelateSampleValidation -= OnCheckRelateSampleValidtion;

            WorkDayService.Instance.WorkDayChanged -= OnWorkDayChanged;

            RuleRouteService.Instance.RuleCalculateResolvedState -= OnRuleCalculateResolvedState;
            RuleRouteService.Instance.Runned -= OnRuleRunned;

            AnalyzerEventsListener.Instance.TubeDispatched -= OnTubeDispatched;

            ConfigProvider.ConfigUpdated -= OnConfigUpdated;

            ReportService.Instance.PrepareQueryingOrderSample -= OnReportServicePrepareQueryingOrderSample;
            ReportService.Instance.PreparingSampleHistory -= OnReportServicePreparingSampleHistory;
            ReportService.Instance.OrderingSample -= OnReportServiceOrderingSample;
            ReportService.Instance.ReorderingSample -= OnReportServiceReorderingSample;
            ReportService.Instance.PrepareResultArrivingSample -= OnReportServicePrepareResultArrivingSample;
            ReportService.Instance.OrderingInvalidSample -= OnReportServiceOrderingInvalidSample;
            UnregisterConsistencyEvents();
        }

        /// <summary>
        /// Removes every per-analyzer handler. It is used on outgoing analyzers, at uninit, and as
        /// the first step of RegisterAnalyzerEvents.
        /// </summary>
        private void UnregisterAnalyzerEvents(IAnalyzer analyzer)
        {
            analyzer.RelateSampleToTube -= OnAnalyzerRelateSampleToTube;
            analyzer.RelateSampleToTubeByPosition -= OnAnalyzerRelateSampleToTubeByPosition;
            analyzer.IvdDirectOrder -= OnAnalyzerIvdDirectOrder;
            analyzer.SynchronizeTube -= OnAnalyzerSynchronizeTube;
            analyzer.ResultArrived -= OnAnalyzerResultArrived;
            analyzer.QCSingleSetArrived -= OnQCSingleSetArrived;
            analyzer.QCResultArrived -= OnAnalyzerQCResultArrived;
            analyzer.CRPArrived -= OnCRPArrived;
            analyzer.SmearResultArrived -= OnSmearResultArrived;
            analyzer.QueryParamResult -= OnQueryParamResult;
            analyzer.TubeOrderPutInUse -= OnAnalyzerTubeOrderPutInUse;
            analyzer.ResultsArrived -= OnAnalyzerResultsArrived;
            analyzer.AnalyzerNetStateChanged -= OnAnalyzerNetStateChanged;
            analyzer.A1cIvdCapabilityArrived -= OnA1cIvdCapabilityArrived;
            analyzer.AnalyzerThirdPartyScanningQueryWorkSheet -= OnAnalyzerThirdPartyScanningQueryWorkSheet;
            analyzer.TubeOrderStateChanged -= OnTubeOrderStateChanged;
        }

        /// <summary>
        /// Unsubscribing first means that calling this twice for one analyzer still leaves a single
        /// subscription per event.
        /// </summary>
        private void RegisterAnalyzerEvents(IAnalyzer analyzer)
        {
            UnregisterAnalyzerEvents(analyzer);

            analyzer.RelateSampleToTube += OnAnalyzerRelateSampleToTube;
            analyzer.RelateSampleToTubeByPosition += OnAnalyzerRelateSampleToTubeByPosition;
            analyzer.IvdDirectOrder += OnAnalyzerIvdDirectOrder;
            analyzer.SynchronizeTube += OnAnalyzerSynchronizeTube;
            analyzer.ResultArrived += OnAnalyzerResultArrived;
            analyzer.QCSingleSetArrived += OnQCSingleSetArrived;
            analyzer.QCResultArrived += OnAnalyzerQCResultArrived;
            analyzer.CRPArrived += OnCRPArrived;
            analyzer.SmearResultArrived += OnSmearResultArrived;
            analyzer.QueryParamResult += OnQueryParamResult;
            analyzer.TubeOrderPutInUse += OnAnalyzerTubeOrderPutInUse;
            analyzer.ResultsArrived += OnAnalyzerResultsArrived;
            analyzer.AnalyzerNetStateChanged += OnAnalyzerNetStateChanged;
            analyzer.A1cIvdCapabilityArrived += OnA1cIvdCapabilityArrived;
            analyzer.AnalyzerThirdPartyScanningQueryWorkSheet += OnAnalyzerThirdPartyScanningQueryWorkSheet;
            analyzer.TubeOrderStateChanged += OnTubeOrderStateChanged;
        }

        /// <summary>
        /// Only an update of ServerTransmitConfig reruns the tube check, so a DirectTransmit change
        /// is acted on without waiting for the scheduled run.
        /// </summary>
        private void OnConfigUpdated(object sender, ConfigEventArgs e)
        {
            if (e.ConfigData is ServerTransmitConfig)
            {
                CheckAndResolveOutOfDateTubes();
            }
        }

        /// <summary>
        /// Sends QC results straight to the LIS when no QC batch matched them. It needs non-empty
        /// Tests, AutoCommQC enabled and an active LIS. If any of these is missing it returns, and
        /// because isSuccess is still false, the fail trace is written.
        /// </summary>
        private void DirectTransmitQuality(AnalyzerQCResult result)
        {
            ILis lis = null;
            bool hasData = false;
            int sendFailCount = 0;
            bool isSuccess = false;
            bool autoCommQc = false;
            bool sendSuccessed = false;
            try
            {
                hasData = !(null == result || null == result.Tests || result.Tests.Count <= 0);
                if (!hasData)
                {
                    return;
                }

                QCComConfig cfg = ConfigProvider.ReadConfig<QCComConfig>();
                autoCommQc = cfg.AutoCommQC;
                if (!autoCommQc)
                {
                    return;
                }

                lis = LisActivateService.Instance.ActiveLis;
                if (null == lis)
                {
                    return;
                }

                // One LisQCResult is sent per count channel. sendFailCount accumulates across
                // channels, so one failed send makes the whole call count as failed.
                foreach (CountChannelType countChannelType in result.Tests.Keys)
                {
                    QCResultInfo lqc = new QCResultInfo();
                    lqc.Tester = result.Tests[countChannelType].Tester;
                    lqc.TestTime = result.Tests[countChannelType].TestTime;
                    List<QCParamRefLimit> param = new List<QCParamRefLimit>();

                    Parameters parameters = result.Tests[countChannelType].TestParameters;
                    foreach (var item in parameters)
                    {
                        // Limit is half the distance between High and Low, and RefValue is their
                        // midpoint. Both are null when either bound equals the empty parameter
                        // value. Example: High 12 and Low 8 give Limit 2 and RefValue 10.
                        QCParamRefLimit lqr = new QCParamRefLimit
                        {
                            ParamName = item.Name,
                            RefStatus = QCParamRefLimitStatus.None,
                            LimitStatus = QCParamRefLimitStatus.None,
                            Unit = item.Unit,
                            Limit = item.High == Quavito.Hematology.CommonTypes.ParamConstValues.Instance.EmptyParamValue  || item.Low == Quavito.Hematology.CommonTypes.ParamConstValues.Instance.EmptyParamValue ? null : (double?)((item.High - item.Low) / 2),
                            RefValue = item.High == Quavito.Hematology.CommonTypes.ParamConstValues.Instance.EmptyParamValue  || item.Low == Quavito.Hematology.CommonTypes.ParamConstValues.Instance.EmptyParamValue ? null : (double?)((item.High + item.Low) / 2),
                        };

                        // Only entries whose HasRefLimit holds are kept in the limit list handed
                        // to FillRange.
                        if (lqr.HasRefLimit)
                        {
                            param.Add(lqr);
                        }
                    }

                    // FillRange works from the limit list and the channel's parameters. The LIS
                    // correction runs afterwards on the same parameters, before they are attached
                    // to the message.
                    QCHelper.FillRange(param, parameters);

                    //底层数据为自动化模块数据库设定，不会出现“---”。为便于维护，根据数据库表设计稿把“---”转换为-1
                    ApplicationsHelper.CorrecteLisParameters(parameters);
                    lqc.TestParameters = parameters;
                    // isSuccess is recomputed after every channel, so it reflects all sends made
                    // so far. An empty key set would leave it false, but hasData has already
                    // excluded that case.
                    sendSuccessed = lis.SendResult(new LisQCResult(result.QualityInfo, countChannelType, lqc, new QCUserIdentifier(), false));
                    sendFailCount += sendSuccessed ? 0 : 1;
                    isSuccess = (sendFailCount <= 0);
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.DirectTransmitQuality:fail, lis is {0},sendFailCount is {1}.autoCommQc is{2},hasData is{3}", lis, sendFailCount, autoCommQc, hasData);
                }
            }
        }

        /// <summary>
        /// Batch-based counterpart, used after a QC result was stored in a batch. For each non-null
        /// test it posts a request carrying a new request identifier, the current time, the batch
        /// identifier, the test owner's identifier and the channel, instead of parameter values. It
        /// has the same AutoCommQC and active-LIS preconditions as the other overload.
        /// </summary>
        private void DirectTransmitQuality(IQCBatchBase batch, Dictionary<CountChannelType, IQCTest> testDic)
        {
            ILis lis = null;
            IQCTest test = null;
            bool hasData = false;
            int sendFailCount = 0;
            bool isSuccess = false;
            bool autoCommQc = false;
            bool sendSuccessed = false;
            LisPostQCResultRequest request = null;
            try
            {
                hasData = !(null == batch || null == testDic || testDic.Count < 1);
                if (!hasData)
                {
                    return;
                }

                QCComConfig qcConfig = ConfigProvider.ReadConfig<QCComConfig>();
                autoCommQc = qcConfig.AutoCommQC;
                if (!autoCommQc)
                {
                    return;
                }

                lis = LisActivateService.Instance.ActiveLis;
                if (null == lis)
                {
                    return;
                }

                foreach (KeyValuePair<CountChannelType, IQCTest> item in testDic)
                {
                    test = item.Value;
                    if (null == test)
                    {
                        // The only caller passes the dictionary returned by AddTest, so a null
                        // value means no test exists for that channel and there is nothing to
                        // post.
                        continue;
                    }
                    request = new LisPostQCResultRequest(lis.GenerateNewRequestIdentifier(), DateTimeHelper.Now, batch.Identifier, test.Owner.Identifier, item.Key);
                    sendSuccessed = lis.PostResult(request);
                    sendFailCount += sendSuccessed ? 0 : 1;
                }

                // Unlike the other overload, success is set once after the loop. A dictionary
                // whose tests are all null posts nothing and counts as success.
                isSuccess = (sendFailCount <= 0);
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.DirectTransmitQuality:fail, lis is {0},  hasData is {1}, autoCommQC is {2}, sendFailCount is {3}.",lis, hasData, autoCommQc,sendFailCount);
                }
            }
        }

        /// <summary>
        /// Position-based order path. The helper prepares a sample and a tube order from the query,
        /// analyzer and tube. The tube order is attached to the tube, and the sample is related
        /// only when one was prepared. The hasUpdate flag from the helper decides whether the
        /// sample is saved.
        /// </summary>
        private void OnAnalyzerRelateSampleToTubeByPosition(object sender, AnalyzerRelateSampleToTubeEventArgs e)
        {
            DateTime queryTime = DateTimeHelper.Now;
            ITubeOrder queryOrder = null;
            ISample relateSample = null;
            ITubeOrder oldTubeOrder = null;
            bool relateSampleToTubeRes = false;
            bool resolveRes = false;
            bool updateRes = false;
            bool hasUpdate = false;
            try
            {
                IAnalyzer analyzer = sender as IAnalyzer;
                AnalyzerQuery query = e.Query;
                ITube tube = e.Tube;
                relateSample = ApplicationsHelper.PrepareSampleByPosition(query, analyzer, tube, out queryOrder, out hasUpdate);
                // Runs even when no sample was prepared, so the tube order is attached in every
                // case. The previous order it returns is only traced.
                oldTubeOrder = AnalyzeService.Instance.RelateTubeOrderToTube(queryOrder, tube);

                if (null != relateSample)
                {
                    relateSampleToTubeRes = AnalyzeService.Instance.RelateSampleToTube(relateSample, tube, null, true, false, false);
                }

                if (hasUpdate)
                {
                    // Saves the changes that the helper reported through hasUpdate.
                    updateRes = ApplicationsHelper.UpdateSample(relateSample, OperateType.Default);
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                // The tube is resolved in finally, so this also happens after a caught exception,
                // with whatever sample was prepared, possibly null.
                resolveRes = AnalyzeService.Instance.ResolveTube(relateSample, e.Tube);
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.OnAnalyzerRelateSampleToTubeByPosition:finisehd, sender is {0}, e is {1}, queryTime is {2}, tubeOrder is {3}, sample is {4}, oldTubeOrder is {5}, relateSampleToTubeRes is {6}, resolveRes is {7}, updateRes is {8}.", sender, e, queryTime, queryOrder, relateSample, oldTubeOrder, relateSampleToTubeRes, resolveRes, updateRes);
            }

        }

        /// <summary>
        /// Decides whether a query or result belongs to a consistency sample or an ordinary one. It
        /// uses the current consistency groups, the active LIS, every activated analyzer, the
        /// instrument serial number and the time.
        /// </summary>
        private OrderType ClassifyOrder(string sampleId, ItemType projectType, TubePosition tubePosition, string instrumetnSerialNo, DateTime? createTime)
        {
            List<IConsistencyGroup> groups = ConsistencySamplesQuerier.MasterInstance.GetConsistencyGroups();
            return AnalyzeService.Instance.ClassifyOrder(sampleId, projectType, tubePosition, LisActivateService.Instance.ActiveLis, AnalyzerActivateService.Instance.Analyzers, groups, instrumetnSerialNo, createTime);
        }

        /// <summary>
        /// 必须保证分配量很少，在分析线程中，才能进行创建，以保证初始的的创建时间处于较精确的状态
        /// </summary>
        private TubeOrderingState ClassifyOrder(DateTime createTime, AnalyzerQuery query, IAnalyzer analyzer, ITube tube)
        {
            // Only OrderType.Consistency selects the consistency state; every other order type
            // uses SampleOrderingState.
            OrderType orederType = ClassifyOrder(query.SampleID, query.ProjectType, query.TubePosition, query.InstrumentSerialNo, createTime);
            TubeOrderingState state = null;
            if (orederType == OrderType.Consistency)
            {
                state = new ConsistencyTubeOrderingState();
            }
            else
            {
                state = new SampleOrderingState();
            }
            FillDefaultOrderingStateFields(state, createTime, query, analyzer, tube);
            return state;
        }

        /// <summary>
        /// Batch counterpart of the result classification. Consistency results keep the whole
        /// AnalyzerResults; all others go to HandlingCommonResultsState. The classification uses
        /// the sample ID, item type, tube position, instrument serial number and analyze time from
        /// results.
        /// </summary>
        private HandingResultState ClassifyResults(AnalyzerResults results, IAnalyzer analyzer, ITube tube)
        {
            HandingResultState state = null;
            string sampleId = results.SampleInfo.SampleID;
            TubePosition tubePosition = results.TubePosition;
            OrderType orederType = ClassifyOrder(sampleId, results.SampleInfo.ItemType, tubePosition, results.InstrumentSerialNo, results.AnalyzeTime);
            if (orederType == OrderType.Consistency)
            {
                state = new HandlingConsistentResultState() { AnalyzerResults = results };
            }
            else
            {
                state = new HandlingCommonResultsState() { AnalyzerResults = results };
            }
            FillDefaultResultHandleStateFields(state, analyzer, tube);
            return state;
        }

        /// <summary>
        /// Single-result classification for a blood routine or CRP result. For a consistency
        /// sample, the one result is wrapped in an AnalyzerResults with an empty PatientInfo and
        /// the analyze info's time, instrument and position, so the consistency state can treat it
        /// like a batch. Otherwise the concrete result type picks the blood routine or the CRP
        /// state.
        /// </summary>
        private HandingResultState ClassifyResult(AnalyzerResultBase result, IAnalyzer analyzer, ITube tube)
        {
            HandingResultState state = null;
            AnalyzerResult ar = result as AnalyzerResult;
            AnalyzerCrpResult crpResult = result as AnalyzerCrpResult;
            // The sample info comes from whichever cast succeeded. The callers pass only an
            // AnalyzerResult or an AnalyzerCrpResult.
            SampleInfo sampleInfo = ar != null ? ar.SampleInfo : crpResult.SampleInfo;
            AnalyseInfoBase analyzeInfo = null;
            if (null != ar)
            {
                analyzeInfo = ar.AnalyzeInfo;
            }
            else
            {
                analyzeInfo = crpResult.AnalyzeInfo;
            }
            OrderType orederType = ClassifyOrder(sampleInfo.SampleID, sampleInfo.ItemType, analyzeInfo.TubePosition, analyzeInfo.InstrumentSerialNo, analyzeInfo.AnalyseTime);
            if (orederType == OrderType.Consistency)
            {
                state = new HandlingConsistentResultState() { AnalyzerResults = new AnalyzerResults(new List<AnalyzerResultBase> { result }, sampleInfo, new PatientInfo(), analyzeInfo.AnalyseTime, analyzeInfo.InstrumentSerialNo, analyzeInfo.InstrumentType, analyzeInfo.AnalyseMode, analyzeInfo.InstrumentName, analyzeInfo.TubePosition) };
            }
            else if (result is AnalyzerResult)
            {
                state = new HandlingBloodRoutineResultState() { Result = ar };
            }
            else
            {
                state = new HandlingCrpResultState() { Result = crpResult };
            }

            FillDefaultResultHandleStateFields(state, analyzer, tube);
            return state;
        }

        private void FillDefaultResultHandleStateFields(HandingResultState state, IAnalyzer analyzer, ITube tube)
        {
            state.Analyzer = analyzer;
            state.Tube = tube;
        }

        /// <summary>
        /// QueryingStatusBefore is read from the tube here, during classification and before
        /// OrderAndRelateToTube runs. The ordering states can therefore pass on the tube's status
        /// as it was before ordering.
        /// </summary>
        private void FillDefaultOrderingStateFields(TubeOrderingState state, DateTime createTime, AnalyzerQuery query, IAnalyzer analyzer, ITube tube)
        {
            state.CreateTime = createTime;
            state.Query = query;
            state.Analyzer = analyzer;
            state.Tube = tube;
            state.QueryingStatusBefore = tube.GetInstrumentQueryingStatus(query.InstrumentSerialNo);
        }

        /// <summary>
        /// Answers a third-party scanner's work-sheet queries from blood samples of the current
        /// work day. Each query gets one response. When the service returns none, a fail response
        /// is built with the configured extra number and analyze mode. RBC flag alerts are then
        /// added from the response's alarms.
        /// </summary>
        private void OnAnalyzerThirdPartyScanningQueryWorkSheet(object sender, AnalyzerThirdPartyScanningQueryEventArgs e)
        {     
            List<AnalyzerThirdPartyScanningQuery> rqs= e.Querys;
            try
            {   
                IAnalyzer analyzer = sender as IAnalyzer;
                // A sender that is not an analyzer, or an empty query list, leaves e.Responses
                // untouched.
                if (null == analyzer || null == rqs || rqs.Count == 0)
                {
                    return;
                }

                ISampleRepository reps = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
                List<AnalyzerThirdPartyScanningResponse> rss = new List<AnalyzerThirdPartyScanningResponse>();
                CellaVisionOrderSetupConfig cfgInfo = ConfigProvider.ReadConfig<CellaVisionOrderSetupConfig>();
                AnalyzerThirdPartyScanningResponse rs = null;

                foreach (AnalyzerThirdPartyScanningQuery rq in rqs)
                {
                    ISample sample = reps.Query(WorkDayHelper.ComputeWorkDay(DateTimeHelper.Now), rq.SampleID, ItemType.Blood);
                    rs = AnalyzeService.Instance.QueryThirdPartyScanningOrder(rq, sample, cfgInfo);
                    rs = rs == null ?AnalyzerThirdPartyScanningResponse.ResponseFail(rq, AnalyzeService.Instance.GetScanningModeExtraNumber(rq, cfgInfo), AnalyzeService.Instance.GetScanningAnalyzeMode(rq, cfgInfo)):rs;
                    FillThirdPartyScanningExpandInfo(rs, rs.BloodRoutineInstrumentType);
                    rss.Add(rs);
                }

                // Assigned only after all queries are handled. An exception inside the loop
                // propagates, since there is no catch, and this handler then leaves e.Responses
                // unset.
                e.Responses = rss;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.OnQueryParamResult:finished, sender is {0}, e is {1}. ", sender, e);
            }
        }

        /// <summary>
        /// Adds only RBC-series alerts, derived from the response's alarms for the given blood
        /// routine instrument type. A null response or null alarms is traced and leaves the expand
        /// info unchanged.
        /// </summary>
        private void FillThirdPartyScanningExpandInfo(AnalyzerThirdPartyScanningResponse response, InstrumentType bloodRoutineInstrumentType)
        {
            if (null == response)
            {
                GenericLogger<TraceLogger>.RecordInfo("FillThirdPartyScanningExpandInfo: null == response");
                return;
            }

            AbnormalAlarm alarm = response.Alarms;
            if (null == alarm)
            {
                GenericLogger<TraceLogger>.RecordInfo("FillThirdPartyScanningExpandInfo: null == alarm");
                return;
            }

            response.ThirdPartyScanningExpandInfo.OrderedFlagAlerts = InstrumentService.Instance.GetAlarms(alarm, bloodRoutineInstrumentType, CellSeriesType.RBC);
        }

        /// <summary>
        /// Main order path for a scanned tube. The query is classified into a consistency or
        /// ordinary ordering state, which orders the sample and relates it to the tube. Finally
        /// always resolves the tube: through the state when one exists, otherwise with a null
        /// sample. A null sender or e throws before any work starts.
        /// </summary>
        private void OnAnalyzerRelateSampleToTube(object sender, AnalyzerRelateSampleToTubeEventArgs e)
        {
            if (null == sender)
            {
                throw new ArgumentNullException("sender");
            }

            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            TubeOrderingState state = null;
            IAnalyzer analyzer = sender as IAnalyzer;
            // The queryTime written to the trace is this createTime. The state itself receives the
            // separate time taken just before classification.
            DateTime createTime = DateTimeHelper.Now;
            bool isOrderingRes = false;
            bool resolveRes = false;
            bool isSuccess = false;
            try
            {
                AnalyzerQuery query = e.Query;
                ITube tube = e.Tube;
                DateTime queryTime = DateTimeHelper.Now;
                state = ClassifyOrder(queryTime, query, analyzer, tube);
                isOrderingRes = state.OrderAndRelateToTube();
                isSuccess = isOrderingRes;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                resolveRes = null != state ? state.ResolveTube() : AnalyzeService.Instance.ResolveTube((ISample)null, e.Tube);

                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.OnAnalyzerRelateSampleToTube:finished, sender is {0}, e is {1}, queryTime is {2}, orderingState is {3}, relateRes is {4}, resolveRes is {5}, isSuccess is {6}.", sender, e, createTime, state, isOrderingRes, resolveRes, isSuccess);
            }
        }

        /// <summary>
        /// IVD direct order. The helper builds a sample from the instrument name and the native
        /// event, and the sample is related to the tube with the last flag set to true. No
        /// tube-resolve step follows in this handler.
        /// </summary>
        private void OnAnalyzerIvdDirectOrder(object sender, AnalyzerIvdDirectOrderEventArgs e)
        {
            ISample sample = null;
            bool relateRes = false;
            try
            {
                ITube tube = e.Tube;
                sample = ApplicationsHelper.PrepareSample(e.InstrumentName, e.Evt);
                if (null != sample)
                {
                    relateRes = AnalyzeService.Instance.RelateSampleToTube(sample, tube, null, false, false,true);
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.OnAnalyzerIvdDirectOrder:finished, sender is {0}, e is {1}, sample is {2}, relateRes is {3}.", sender, e, sample, relateRes);
            }
        }

        /// <summary>
        /// Re-links a tube to a sample that already exists. The last scan code is used as the
        /// sample ID and looked up among blood samples of the current work day. A missing sender or
        /// e returns silently, and no new sample is ever created here.
        /// </summary>
        private void OnAnalyzerSynchronizeTube(object sender, AnalyzerTubeEventArgs e)
        {
            if (null == sender || null == e)
            {
                return;
            }
            IAnalyzer analyzer = sender as IAnalyzer;
            ISample sample = null;
            bool relateSampleToTubeRes = false;
            bool isSuccess = false;
            try
            {
                ITube tube = e.Tube;
                // LastOrDefault picks the most recent scan code. A tube without codes gives an
                // empty ID, so no lookup is made.
                string sampleId = null == tube.ScanCodes ? string.Empty : tube.ScanCodes.LastOrDefault();
                if (!string.IsNullOrEmpty(sampleId))
                {
                    sample = WorkDaySamplesQuerier.Instance.FindSample(WorkDayHelper.ComputeWorkDay(), sampleId, ItemType.Blood);
                }

                if (null != sample)
                {
                    AnalyzeService.Instance.RelateSampleToTube(sample, tube, null, true, false, false);
                }

                isSuccess = sample != null;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.OnAnalyzerSynchronizeTube:finished, sender is {0}, e is {1}, analyzer is {2}, sample is {3}, relateSampleToTubeRes is {4}, isSuccess is {5}.", sender, e, analyzer, sample, relateSampleToTubeRes, isSuccess);
            }
        }

        /// <summary>
        /// Side work done for each result before classification. Blood routine results update
        /// reagent usage, get LJ QC retrospects for the BloodRoutine channel, queue XB handling and
        /// update the phase-one instrument map. CRP and SAA results get CRP-channel retrospects,
        /// A1c results get retrospects for A1cS, A1cE and A1cV, and smear results are skipped. A
        /// null argument throws, and the caller's catch traces it.
        /// </summary>
        private void HandleResults(AnalyzerResults analyzerResults, IAnalyzer analyzer)
        {
            if (analyzerResults == null)
            {
                throw new ArgumentNullException("analyzerResults");
            }
            List<AnalyzerResultBase> resultBase = analyzerResults.Results;
            foreach (AnalyzerResultBase oneResult in resultBase)
            {
                if (oneResult is AnalyzerResult)
                {
                    AnalyzerResult rr = oneResult as AnalyzerResult;
                    //反写试剂余量
                    UpdateReagentUsage(rr.AnalyzeInfo);
                    InstrumentQCChannelType defaultInstrumentQCChannelType = (rr.AnalyzeInfo.BloodMode == BloodMode.WholeBlood ? InstrumentQCChannelType.BloodRoutine : InstrumentQCChannelType.BloodRoutine);

                    FillLJQCRetrospects(rr.AnalyzeInfo, CountChannelType.Default, new List<InstrumentQCChannelType> { defaultInstrumentQCChannelType });

                    HandleXBResult(oneResult as AnalyzerResult);

                    UpdatePhaseOneInstrumentMap(analyzer, rr.AnalyzeInfo.InstrumentName);
                }
                else if (oneResult is AnalyzerCrpResult)
                {
                    FillLJQCRetrospects(((AnalyzerCrpResult)oneResult).AnalyzeInfo, ((AnalyzerCrpResult)oneResult).AnalyzeInfo.CountChannel, new List<InstrumentQCChannelType> { InstrumentQCChannelType.CRP });
                }
                else if (oneResult is AnalyzerSmearResult)
                {
                    //不做处理
                }
                else if (oneResult is AnalyzerA1cResult)
                {
                    AnalyzerA1cResult tmpResult = oneResult as AnalyzerA1cResult;
                    FillLJQCRetrospects(tmpResult.AnalyseInfo, tmpResult.AnalyseInfo.CountChannel, new List<InstrumentQCChannelType> { InstrumentQCChannelType.A1cS, InstrumentQCChannelType.A1cE, InstrumentQCChannelType.A1cV });
                }
                else if (oneResult is AnalyzerSaaResult)
                {
                    AnalyzerSaaResult tmpResult = oneResult as AnalyzerSaaResult;
                    FillLJQCRetrospects(tmpResult.AnalyzeInfo, tmpResult.AnalyzeInfo.CountChannel, new List<InstrumentQCChannelType> { InstrumentQCChannelType.CRP });
                }
            }
            
        }

        /// <summary>
        /// Batch result path. IsHandleResult is set first, so the event reports the results as
        /// handled even if processing fails. HandleResults runs before classification.
        /// DirectTransmit runs in finally whenever a state was created, even if
        /// HandleAndMergeResult threw.
        /// </summary>
        private void OnAnalyzerResultsArrived(object sender, AnalyzerResultsEventArgs e)
        {
            e.IsHandleResult = true;
            AnalyzerResults results = null;
            HandingResultState state = null;
            try
            {
                IAnalyzer analyzer = sender as IAnalyzer;
                results = e.Results;

                // 处理试剂余量、XB值等 Begin
                HandleResults(results, analyzer);
                // 处理试剂余量、XB值等  End 

                ITube tube = e.RelateTube;
                state = ClassifyResults(results, analyzer, tube);
                state.HandleAndMergeResult();
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                if (null != state)
                {
                    state.DirectTransmit();
                }
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.OnAnalyzerResultsArrived:finished, sender is {0}, e is {1}, analyzerResults is {2}, resultState is {3}.", sender, e, results, state);
            }
        }

        /// <summary>
        /// LIS results are passed unchanged to ApplicationsHelper.ReceiveLisTest.
        /// </summary>
        private void OnLisResultArrived(object sender, AnalyzerResultEventArgs e)
        {
            ApplicationsHelper.ReceiveLisTest(e);
        }

        /// <summary>
        /// Single blood routine result path. It does the same side work that HandleResults does for
        /// one AnalyzerResult, then classifies and merges. The phase-one map update comes after the
        /// merge, so it is skipped when merging throws. DirectTransmit still runs in finally once a
        /// state exists.
        /// </summary>
        private void OnAnalyzerResultArrived(object sender, AnalyzerResultEventArgs e)
        {
            e.IsHandleResult = true;
            HandingResultState state = null;
            AnalyzerResult result = null;
            try
            {
                result = e.Result;
                //反写试剂余量
                UpdateReagentUsage(result.AnalyzeInfo);

                InstrumentQCChannelType defaultInstrumentQCChannelType = ((result.AnalyzeInfo.BloodMode == BloodMode.WholeBlood) ?
                    InstrumentQCChannelType.BloodRoutine : InstrumentQCChannelType.BloodRoutine);

                FillLJQCRetrospects(result.AnalyzeInfo, CountChannelType.Default, new List<InstrumentQCChannelType> { defaultInstrumentQCChannelType });

                HandleXBResult(result);

                IAnalyzer analyzer = sender as IAnalyzer;
                ITube tube = e.RelateTube;
                state = ClassifyResult(result, analyzer, tube);
                state.HandleAndMergeResult();

                UpdatePhaseOneInstrumentMap(analyzer, result.AnalyzeInfo.InstrumentName);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                if (null != state)
                {
                    state.DirectTransmit();
                }
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.OnAnalyzerResultArrived:finished, sender is {0}, e is {1}, result is {2}, resultState is {3}.", sender, e, result, state);
            }
        }

        /// <summary>
        /// Collects the reagent types from the analyze info and passes them, with the instrument
        /// type, to InstrumentService for usage tracking. A null analyze info is skipped.
        /// </summary>
        private void UpdateReagentUsage(AnalyseInfo analyzeInfo)
        {
            if (null != analyzeInfo)
            {
                InstrumentType instrumentType = analyzeInfo.InstrumentType;
                List<ReagentType> names = new List<ReagentType>(analyzeInfo.Reagents.Select(i => i.ReagentType).ToList());
                InstrumentService.Instance.TrackReagentUsage(instrumentType, names);
            }
        }

        /// <summary>
        /// For phase-one analyzers only, keeps the instrument-map config in step: the alias is set
        /// to the analyzer's name, and the instrument name is appended if it is absent. The config
        /// is written and traced only when one of these changed. Example: an alias already equal
        /// and a name already listed cause no write.
        /// </summary>
        private void UpdatePhaseOneInstrumentMap(IAnalyzer analyzer, string instrumentName)
        {
            if (!analyzer.IsPhaseOneDmu)
            {
                return;
            }

            bool needUpdateCfg = false;
            try
            {
                InstrumentMapConfig cfg = ConfigProvider.ReadConfig<InstrumentMapConfig>();
                OneInstrumentMapConfig one = cfg[analyzer.Identifier];
                if (one.AnalyzerAlias != analyzer.Name)
                {
                    needUpdateCfg = true;
                    one.AnalyzerAlias = analyzer.Name;
                }

                List<string> names = one.InstrumentNames;
                if (!names.Contains(instrumentName))
                {
                    needUpdateCfg = true;
                    names.Add(instrumentName);
                    one.InstrumentNames = names;
                }

                if (needUpdateCfg)
                {
                    cfg.UpdateInstrumentMapConfig(analyzer.Identifier, one);
                    cfg.UpdateConfig(false);
                }
            }
            finally
            {
                if (needUpdateCfg)
                {
                    GenericLogger<TraceLogger>.RecordInfo("UpdatePhaseOneInstrumentMap, analyzer id is {0}, analyzer name is {1}, instrumentName is {2}", analyzer.Identifier, analyzer.Name, instrumentName);
                }
            }
        }

        /// <summary>
        /// Collects LJ QC retrospects for each requested QC channel type, using the instrument
        /// serial number, count channel and analyse time. They are attached only when at least one
        /// was found, so an empty query leaves any existing LJQCRetrospects unchanged. A missing
        /// analyse time, serial number or channel list means no query is made.
        /// </summary>
        private void FillLJQCRetrospects(AnalyseInfoBase analyzeInfoBase, CountChannelType countChannel, List<InstrumentQCChannelType> qcChannelTypes)
        {
            if (analyzeInfoBase != null)
            {
                if (analyzeInfoBase.AnalyseTime.HasValue && !string.IsNullOrEmpty(analyzeInfoBase.InstrumentSerialNo) && qcChannelTypes != null)
                {
                    var ljQCRetrospects = new List<LJQCRetrospect>();
                    qcChannelTypes.ForEach(i =>
                    {
                        ljQCRetrospects.AddRange(LJQCRetrospectQuerier.Instance.QueryRetrospects(analyzeInfoBase.InstrumentSerialNo, countChannel, analyzeInfoBase.AnalyseTime, i));
                    });
                    if (ljQCRetrospects.Count > 0)
                    {
                        analyzeInfoBase.LJQCRetrospects = ljQCRetrospects;
                    }
                }
            }
        }

        /// <summary>
        /// Queues XB QC handling on the named casual worker instead of doing it in the event
        /// handler. Results without analyze info or a serial number are ignored. The queued lambda
        /// captures only locals, including the object returned by Clone, and never refers to result
        /// itself.
        /// </summary>
        private void HandleXBResult(AnalyzerResult result)
        {
            if (null == result)
            {
                throw new ArgumentNullException("result");
            }

            //  具有计算XB、XB对应的创建XB质控能力的仪器
            try
            {
                AnalyseInfoBase analyzeInfo = result.AnalyzeInfo;
                if (null == analyzeInfo || string.IsNullOrEmpty(analyzeInfo.InstrumentSerialNo))
                {
                    return;
                }

                string instrumentSerialNo = analyzeInfo.InstrumentSerialNo;
                string tester = analyzeInfo.Tester;
                // A missing sample info or sample ID becomes an empty string rather than null in
                // the queued call.
                string sampleId = (null != result.SampleInfo && !string.IsNullOrEmpty(result.SampleInfo.SampleID)) ? result.SampleInfo.SampleID : string.Empty;
                Parameters parameters = null == result.TestParameters ? null : result.TestParameters.Clone() as Parameters;
                var worker = CasualWorkersService.Instance.GetWorker<ActionCasualWorker>(handleXBResultsActionWorkerName);
                if (null == worker)
                {
                    GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.HandleXBResult:fail, worker is null");
                    return;
                }
                worker.AddTask(() => HandleXBResult(sampleId, instrumentSerialNo, parameters, tester));
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Worker-side XB handling. The first XB batch found for the instrument converts the
        /// parameters into a QC test result. That result is added under the default count channel,
        /// and the batch is saved. A missing batch or a result that cannot be converted ends
        /// quietly, apart from the trace.
        /// </summary>
        private void HandleXBResult(string sampleId, string instrumentSerialNo, Parameters parameters, string tester)
        {
            IXBQCBatch batch = null;
            QCTestResult qcResult = null;
            int addTestFailCount = 0;
            bool updateBatchRes = false;

            try
            {
                IXBQCBatchRepository reps = RepositoryFactory.GetRepository(typeof(IXBQCBatch)) as IXBQCBatchRepository;
                ARContainer<IXBQCBatch> batches = reps.QueryByInstrument(instrumentSerialNo);
                if (null == batches || batches.Count <= 0)
                {
                    return;
                }

                batch = batches[0];
                if (null == batch)
                {
                    return;
                }

                qcResult = batch.ToQCTestResult(parameters, tester);
                if (null == qcResult)
                {
                    return;
                }

                Dictionary<CountChannelType, IQCTest> val = batch.AddTest(new Dictionary<CountChannelType, QCTestResult>() { { CountChannelType.Default, qcResult } });
                // Counts the channels for which AddTest returned a null test; a null dictionary
                // counts as zero failures.
                addTestFailCount = null == val ? 0 : val.Values.Count(t => null == t);
                updateBatchRes = ApplicationsHelper.UpdateQCBatch(batch);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.HandleXBResultTask:finished, sampleId is {0}, instrumentSerialNo is {1}, batch is {2}, qcResult is {3}, addTestFailCount is {4}, updateBatchRes is {5}.", sampleId, instrumentSerialNo, batch, qcResult, addTestFailCount, updateBatchRes);
            }
        }

        /// <summary>
        /// Creates or updates an LJ QC batch from a native single-set message. The batch is looked
        /// up by QC type LJ, serial number, QC channel type and file number. An existing batch is
        /// edited field by field; otherwise a new one is built from the same data. Reference limits
        /// are applied per channel, then the batch is saved and e.ParseFlag carries the save
        /// result.
        /// </summary>
        private void OnQCSingleSetArrived(object sender, DataCenterHandleBloodQcSingleSetArrivedEventArgs e)
        {
            if (null == sender)
            {
                throw new ArgumentNullException("sender");
            }
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            DataTransNativeMethods.CmdSetCommonQcLjSingleFile qcrSet = e.QcrSet;
            int batchNoValue = qcrSet.FileNo;
            ILJQCBatch batch = null;
            try
            {
                // Reserve2 is converted with int.Parse, which throws on non-numeric text. The
                // inner catch then traces it, nothing is saved, and ParseFlag is not set by this
                // handler.
                InstrumentQCChannelType qeChannelType;
                QCUserIdentifier userId;
                QCInstrumentInfo instrumentInfo;
                QCCountInfo countInfo;
                QCMaterialInfo materialInfo;

                //查找
                try
                {
                    //仪器类型转换
                    qeChannelType = NativeCommportConvertor.ToInstrumentQCChannelType((DataTransNativeMethods.IVDQcChannelType)int.Parse(qcrSet.Reserve2));

                    batch = ApplicationsHelper.QueryQCBatch(QCType.LJ, qcrSet.SerialNo, qeChannelType, batchNoValue) as ILJQCBatch;

                    userId = new QCUserIdentifier(qcrSet.SampleId, qcrSet.TransNo);
                    instrumentInfo = new QCInstrumentInfo(qcrSet.SerialNo, qeChannelType);
                    Dictionary<CountChannelType, IList<QCParamRefLimit>> qcLimits = NativeDataTransConverter.ToChannelLimitInfo(qcrSet.ChannelsLimitInfo, qcrSet.ChannelValidCount);
                    countInfo = new QCCountInfo(
                        NativeDataTransConverter.ToSampleMode(qcrSet.Sm),
                        NativeDataTransConverter.ToBloodMode(qcrSet.Bm),
                        NativeCommportConvertor.ToAnalyzeMode(qcrSet.Am));
                    materialInfo = new QCMaterialInfo();
                    materialInfo.Level = NativeCommportConvertor.ToQcLevel(qcrSet.Level);
                    materialInfo.LotNo = qcrSet.LotNo;
                    materialInfo.Source = NativeCommportConvertor.ToQcSubjectType(qcrSet.SubType);
                    try
                    {
                        //因为输入为"yyyy/mm/dd",所以进行格式范围限制
                        string[] formats = { "yyyyMMdd", "yyyy/MM/dd", "yyyy-MM-dd" };
                        // ParseExact accepts only the three listed layouts. Any other text makes
                        // the catch set the current time as the valid date and trace the
                        // exception.
                        materialInfo.ValidDate = DateTime.ParseExact(qcrSet.ExpDate, formats, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None);
                    }
                    catch (Exception ex)
                    {
                        materialInfo.ValidDate = DateTime.Now;
                        GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    }

                    // A non-numeric Reserve1 becomes channel code 0. The channel list derived from
                    // it is sorted before it is applied to the batch.
                    int countChannelInt = 0;
                    if (!int.TryParse(qcrSet.Reserve1, out countChannelInt))
                    {
                        countChannelInt = 0;
                    }
                    var countChannels = NativeDataTransConverter.ToCountChannelTypes((DataTransNativeMethods.ChannelType)countChannelInt);
                    countChannels.Sort();

                    //存储/更新数据库
                    e.ParseFlag = true;
                    bool isAdd = false;
                    if (null != batch)
                    {
                        // An existing batch is edited between BeginEdit and EndEdit, and Useable
                        // decides whether Use or Unuse is called.
                        batch.BeginEdit();
                        batch.EditUserIdentifier(userId);
                        batch.EditMaterialInfo(materialInfo);
                        batch.EditControlChannels(countChannels, qeChannelType, countInfo.AnalyzeMode);
                        batch.EditCountInfo(countInfo);
                        batch.EditQCInstrumentInfo(instrumentInfo);
                        if (qcrSet.Useable)
                        {
                            batch.Use();
                        }
                        else
                        {
                            batch.Unuse();
                        }
                    }
                    else
                    {
                        isAdd = true;
                        batch = LJQCBatchFactory.Instance.Create(batchNoValue, instrumentInfo, countChannels, qcrSet.Opearator, qcrSet.Useable, userId, materialInfo, countInfo, qcLimits) as ILJQCBatch;
                        // A new batch is also put into edit mode, so the reference-limit edits
                        // below and EndEdit apply in the same way as for an existing batch.
                        batch.BeginEdit();
                    }
                    // Only channels that have an entry in qcLimits get reference limits.
                    batch.Channels.ForEach(c =>
                    {
                        if (qcLimits.ContainsKey(c.Type))
                        {
                            batch.EditRefLimits(c, qcLimits[c.Type]);
                        }
                    });
                    batch.EndEdit(qcrSet.Opearator);

                    ILJQCBatchRepository reps = RepositoryFactory.GetRepository(typeof(ILJQCBatch)) as ILJQCBatchRepository;
                    // isAdd selects Add for a new batch and Update for an existing one. The parts
                    // out value is not used afterwards.
                    if (isAdd)
                    {
                        e.ParseFlag = reps.Add(batch);
                    }
                    else
                    {
                        QCBatchRepositoryUpdateParts parts = QCBatchRepositoryUpdateParts.Batch;
                        e.ParseFlag = reps.Update(batch, out parts);
                    }
                    GenericLogger<TraceLogger>.RecordInfo(@"save db flag = {0}.", e.ParseFlag);
                }
                catch (Exception ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    if (ExceptionHelper.IsCritialException(ex))
                    {
                        throw;
                    }
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.OnQCSingleSetArrived:finished, sender is {0}, e.ParseFlag is {1}, batchNoValue is {2}.", sender, e.ParseFlag, batchNoValue);
            }
        }

        /// <summary>
        /// Stores an analyzer QC result in its matching batch, posts it to the LIS, and for LJ
        /// batches records this batch as the latest used file of the instrument channel. When
        /// FileNo is not numeric or no batch matches, the raw result is sent to the LIS instead. A
        /// null sender or e throws.
        /// </summary>
        private void OnAnalyzerQCResultArrived(object sender, AnalyzerQCResultEventArgs e)
        {
            if (null == sender)
            {
                throw new ArgumentNullException("sender");
            }
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }
            e.IsHandleResult = true;
            AnalyzerQCResult result = e.Result;    
            IQCBatchBase batch = null;
            int addTestFailCount = 0;
            bool updateBatchRes = false;
            bool updateConfigRet = false;
            try
            {
                //查找
                QualityInfo info = result.QualityInfo;
                int fileNoValue = 0;
                // NumberStyles.Any with the current culture lets FileNo carry signs, spaces and
                // separators. A failed parse leaves batch null, so the raw-result branch is taken.
                if (int.TryParse(info.FileNo, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out fileNoValue))
                {
                    batch = ApplicationsHelper.QueryQCBatch(info.QCType, info.InstrumentSerialNo, info.InstrumentQCChannelType, fileNoValue);
                }
                if (null != batch)
                {
                    Dictionary<CountChannelType, QCTestResult> results = new Dictionary<CountChannelType, QCTestResult>();
                    foreach (CountChannelType type in result.Tests.Keys)
                    {
                        QCResultInfo testInfo = result.Tests[type];
                        // A missing test time is replaced by the current time.
                        DateTime testTime = testInfo.TestTime ?? DateTimeHelper.Now;
                        results.Add(type, new QCTestResult(testTime, testInfo.Tester, testInfo.TestParameters));
                    }
                    Dictionary<CountChannelType, IQCTest> val = batch.AddTest(results);
                    addTestFailCount = null == val ? 0 : val.Values.Count(t => null == t);
                    updateBatchRes = ApplicationsHelper.UpdateQCBatch(batch);
                    // Receives AddTest's dictionary, so only channels for which a test was created
                    // are posted.
                    DirectTransmitQuality(batch, val);

                    //处理活跃质控文件[主要处理BIO类型的质控文件]
                    if (info.QCType == QCType.LJ)
                    {
                        LatestUseQCFileConfig cfg = ConfigProvider.ReadConfig<LatestUseQCFileConfig>();
                        // The config is written only when UpdateLatestUseQCFileConfig reports a
                        // change.
                        if (cfg.UpdateLatestUseQCFileConfig(new LatestUseQCIVDInfo(info.InstrumentSerialNo, info.InstrumentQCChannelType), new LatestUseQCFileInfo(batch.BatchNo, DateTimeHelper.Now)))
                        {
                            updateConfigRet = cfg.UpdateConfig(false);
                        }
                    }
                }
                else
                {
                    DirectTransmitQuality(result);
                }

            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.OnAnalyzerQCResultArrived:finished, sender is {0}, e is {1}, result is {2}, batch is {3}, addTestFailCount is {4}, updateBatchRes is {5}, updateConfigRet is {6}.", sender, e, result, batch, addTestFailCount, updateBatchRes, updateConfigRet);
            }
        }

        /// <summary>
        /// Hands the sending analyzer to ApplicationsHelper.Update; a sender that is not an
        /// analyzer is passed as null.
        /// </summary>
        private void OnAnalyzerTubeOrderPutInUse(object sender, TubeOrderEventArgs e)
        {
            ApplicationsHelper.Update(sender as IAnalyzer);
        }

        /// <summary>
        /// Answers an instrument's parameter query from the stored blood sample of the current work
        /// day. Each requested parameter is looked up by name in parameters prepared for the
        /// instrument. CRP correction is applied when the instrument type needs it and receiving
        /// results from the LIS is configured. Values go out as float, with CRP alarm or dubitable
        /// flags added.
        /// </summary>
        private void OnQueryParamResult(object sender, QueryParamResultEventArgs e)
        {
            if (null == sender)
            {
                throw new ArgumentNullException("sender");
            }
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            DataTransNativeMethods.CmdQueryparamresult rq = e.Query;
            try
            {
                IAnalyzer analyzer = sender as IAnalyzer;
                if (null == analyzer)
                {
                    return;
                }
                ISampleRepository reps = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
                //查询历史数据库
                ISample sample = reps.Query(WorkDayHelper.ComputeWorkDay(DateTimeHelper.Now), rq.SampleId, ItemType.Blood);
                if (null != sample && rq.CtrlName == DataTransNativeMethods.CtrlName.CTRLNAME_QUERYPARAMRESULT)
                {
                    string serialNo = rq.Serialno;
                    IIVD ivd = analyzer.FindIVDBySerialNo(serialNo);
                    InstrumentType instrumentType = null == ivd ? InstrumentType.None : ivd.InstrumentType;
                    bool isNeedCorrectedCrp = instrumentType.NeedCorrectedCrp();
                    ServerTransmitConfig cfg = ConfigProvider.ReadConfig<ServerTransmitConfig>();
                    bool isDirectTransmitCrpToLisSample = cfg.TransmitInfo.ReceivingSampleResultFromLIS;
                    // Both conditions must hold. Example: an instrument type that needs CRP
                    // correction, with ReceivingSampleResultFromLIS off, gives tag false.
                    bool tag = isNeedCorrectedCrp && isDirectTransmitCrpToLisSample;
                    CrpCorrectInfo crpCorrectInfo = new CrpCorrectInfo(string.Empty, string.Empty);
                    Parameters parameters = sample.QueryParametersForInstrument(tag, out crpCorrectInfo);
                    sample.CrpCorrectInfo = crpCorrectInfo;
                    AbnormalAlarm alarm = AnalyzeService.Instance.GetRelateSampleCurrentBloodRoutineAlarms(sample);
                    // The loop stops at the first requested parameter that is not found, so e.IsOk
                    // is true only when all ParamCount parameters were added. Example: ParamCount
                    // 3 with the second one missing adds one result and sets IsOk false.
                    for (int i = 0; i < rq.ParamCount; i++)
                    {
                        string paramName = NativeDataTransConverter.ToParamId(rq.ParamArray[i]);
                        var target = parameters.FirstOrDefault(p => p.Name == paramName);
                        if (target == null)
                            break;
                        DataTransNativeMethods.QueryCtrParam param = DataTransNativeMethods.QueryCtrParam.Empty;
                        param.Unit = target.Unit;
                        param.ParamType = rq.ParamArray[i];
                        param.Val = -100000; ;
                        // Results that are not a double keep the initial Val.
                        if (target.Result is double)
                        { 
                            param.Val = (float)(double)target.Result;
                        }
                        // Any one of the three CRP alarms marks every returned parameter with the
                        // absorb-fail flag.
                        if (alarm.HasAlarm(AbnormalAlert.CrpCHError)
                            || alarm.HasAlarm(AbnormalAlert.CrpNeedCali) 
                            || alarm.HasAlarm(AbnormalAlert.CrpAspirationLack))
                        {
                            param.Flag |= DataTransNativeMethods.CrpParamFlag.CRP_PARAM_FLAG_ABSORBFAIL;
                        }
                        if ((CommonTypes.ParamFlag.Dubitable & target.Flag) == CommonTypes.ParamFlag.Dubitable)
                        {
                            param.Flag |= DataTransNativeMethods.CrpParamFlag.CRP_PARAM_FLAG_R;
                        }
                        e.Results.Add(param);
                    }
                    e.IsOk = e.Results.Count == rq.ParamCount;
                }

            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.OnQueryParamResult:finished, sender is {0}, e is {1}. ", sender, e);
            }
        }

        /// <summary>
        /// CRP result path. Retrospects for the CRP QC channel are attached, then the single-result
        /// classification picks a consistency or a CRP state. DirectTransmit runs in finally
        /// whenever a state exists.
        /// </summary>
        private void OnCRPArrived(object sender, CRPResultEventArgs e)
        {
            e.IsHandleResult = true;
            AnalyzerCrpResult result = null;
            HandingResultState state = null;
            try
            {
                IAnalyzer analyzer = sender as IAnalyzer;
                result = e.Result;
                FillLJQCRetrospects(result.AnalyzeInfo, result.AnalyzeInfo.CountChannel, new List<InstrumentQCChannelType> { InstrumentQCChannelType.CRP });

                ITube tube = e.RelateTube;
                state = ClassifyResult(result, analyzer, tube);
                state.HandleAndMergeResult();
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                if (null != state)
                {
                    state.DirectTransmit();
                }
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.OnCrpArrived:finished, sender is {0}, e is {1}, result is {2}, resultState is {3}.", sender, e, result, state);
            }
        }

        /// <summary>
        /// Handles a smear result against the prepared sample's report for the smear test type. TAT
        /// starts for valid sample IDs, and a resmear check runs. When the smear succeeded and the
        /// report waits for manual audit, auto classification runs and audit is notified if a
        /// report became auto-audited. Otherwise the history route is added and the sample's tube
        /// resolved. A missing sample or report stops early.
        /// </summary>
        private void OnSmearResultArrived(object sender, SmearResultEventArgs e)
        {
            e.IsHandleResult = true;
            PrepareSampleState state = new PrepareSampleState();
            ReviseTestItemsResult reviseRet = ReviseTestItemsResult.Accepted;
            bool autoClassifyRes = false;
            bool isTransmit = false;
            bool tryResolveRes = false;
            bool updateSampleRes = false;
            bool updateHistoryRes = false;
            bool addRouteRes = false;
            try
            {
                IAnalyzer accessor = sender as IAnalyzer;
                AnalyzerSmearResult result = e.Result;
                ITube tube = e.RelateTube;
                ApplicationsHelper.PrepareSample(state, result, tube);
                ISample sample = state.Sample;
                ISampleHistory history = state.History;
                IReport report = null == sample ? null : sample.Reports.FirstOrDefault(r => r.Type == result.TestType.GetReport());
                if (null == sample || null == report)
                {
                    return;
                }

                if (!SampleDataHelper.IsSampleInvalid(sample.SampleInfo.SampleID))
                {
                    //涂片结果后通知TAT开始
                    ReportService.Instance.NotitySampleBeginTAT(sample);
                }

                reviseRet = AnalyzeService.Instance.CheckAndResmear(sample, accessor);

                if (SmearResult.Succeed == result.Result && SampleState.WaitManualAudit == report.State) //停止状态的报告，接收到确认，回复到已报告状态后结果预处理、结果待审核
                {
                    ReportType[] reports = new ReportType[] { result.TestType.GetReport() };
                    Dictionary<ReportType, SampleState> statesBefore = reports.ToDictionary(t => t, t => sample.GetReportState(t));
                    SampleAutoClassifyStatus autoClassifyStatus = ReportService.Instance.PrepareAutoClassifyStatusForAnalyze(sample, new List<TestType>() { result.TestType });
                    autoClassifyRes = ApplicationsHelper.AutoClassify(accessor, autoClassifyStatus, state.RecentReexamTests, state.History, AutoExamChannelNativeMethods.ExamSource.EXAMSOURCE_AUTO, out isTransmit);

                    HandingResultState.CheckAndNotifySampleAuditAfterMergeResults(sample, reports, statesBefore);
                }
                else
                {
                    addRouteRes = ApplicationsHelper.AddRoute(history.Routes);
                    ITube relatedTube = AnalyzeService.Instance.FindTube(accessor, sample);
                    tryResolveRes = AnalyzeService.Instance.ResolveTube(sample, relatedTube);
                }

                // Sample and history are saved after either branch.
                updateSampleRes = ApplicationsHelper.UpdateSample(sample, OperateType.Default);
                updateHistoryRes = ApplicationsHelper.UpdateSampleHistory(history);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.OnSmearResultArrived:finished, state is {0}, reviseRet is {1}, autoClassifyRes is {2}, isTransmit is {3}, tryResolveRes is {4}, updateSampleRes is {5}, updateHistoryRes is {6}, addRouteRes is {7}.", state, reviseRet, autoClassifyRes, isTransmit, tryResolveRes, updateSampleRes, updateHistoryRes, addRouteRes);
            }
        }

        /// <summary>
        /// Resets every activated analyzer when the work day changes. There is no catch, so an
        /// exception from one analyzer stops the resets of the rest.
        /// </summary>
        private void OnWorkDayChanged(object sender, EventArgs e)
        {
            try
            {
                List<IAnalyzer> analyzers = AnalyzerActivateService.Instance.Analyzers;
                analyzers.ForEach(a => a.Reset());
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.OnWorkDayChanged:finished.");
            }
        }

        /// <summary>
        /// Invalid-sample LIS ordering is checked first, for every dispatch event, before the
        /// action filter. Only Scan and Unload with a tube go further. The last scan code finds the
        /// related consistency or ordinary sample, chosen by tube type, and the tube is resolved
        /// even when no code or sample was found.
        /// </summary>
        private void OnTubeDispatched(object sender, AnalyzerDispatchTubeEventArgs e)
        {
            CheckAndTriggerInvalidSampleLisOrder(e);
            if (null == sender || null == e || (e.Action != AnalyzerDispatchTubeAction.Scan && e.Action != AnalyzerDispatchTubeAction.Unload) || null == e.Tube)
            {
                return;
            }

            IAnalyzer analyzer = sender as IAnalyzer;
            ISample sample = null;
            IConsistencySample consistencySample = null;
            bool resolveRes = false;
            bool isSucess = false;
            try
            {
                ITube tube = e.Tube;
                string sampleId = null == tube.ScanCodes ? string.Empty : tube.ScanCodes.LastOrDefault();
                if (!string.IsNullOrEmpty(sampleId))
                {
                    if (tube.TubeType == TubeType.Consistent)
                    {
                        consistencySample = AnalyzeService.Instance.FindRelateConsistencySample(tube, sampleId, ItemType.Blood);
                    }
                    else
                    {
                        sample = AnalyzeService.Instance.FindRelateSample(tube, sampleId, ItemType.Blood);
                    }
                }
                resolveRes = tube.TubeType == TubeType.Consistent ? AnalyzeService.Instance.ResolveConsistencyTube(consistencySample, e.Tube) : AnalyzeService.Instance.ResolveTube(sample, e.Tube);
                // Only the ordinary sample counts here, so a consistency tube is always traced
                // with isSuccess false.
                isSucess = null != sample;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.OnTubeDispatched:finished, sender is {0}, e is {1}, analyzer is {2}, sample is {3},resolveRes is {4}, isSuccess is {5}.", sender, e, analyzer, sample, resolveRes, isSucess);
            }
        }

        /// <summary>
        /// When a rule reports its resolved state, the sample behind the accessor is resolved
        /// through AnalyzeService. It uses the active LIS, the auto-audit config, the analyzer that
        /// last counted the sample, and that analyzer's tube. The tube stays null when there is no
        /// such analyzer. A missing work day or querier ends early, and the trace is written only
        /// on failure.
        /// </summary>
        private void OnRuleCalculateResolvedState(object sender, RuleCalculateResolvedStateEventArgs e)
        {
            bool isSuccess = false;
            try
            {
                if (null == e || null == e.Accessor)
                {
                    return;
                }
                WorkDay workDay = WorkDayService.Instance.CurrentWorkDay;
                IWorkDaySamplesQuerier querier = WorkDaySamplesQuerier.Instance;
                if (null == workDay || null == querier)
                {
                    return;
                }

                ISample sample = RuleRouteService.Instance.FindSample(e.Accessor);
                if (null == sample)
                {
                    return;
                }

                IAnalyzer counter = AnalyzerActivateService.Instance.GetLastestCountAnalyzer(sample);
                ITube tube = null;
                if (null != counter)
                {
                    tube = AnalyzeService.Instance.FindTube(counter, sample);
                }
                AnalyzeService.Instance.Resolve(sample, e.IsResolved, LisActivateService.Instance.ActiveLis, ConfigProvider.ReadConfig<AutoAuditConfig>(), counter, tube);
                isSuccess = true;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "AutoAnalyzeApp.OnRuleCalculateResolvedState:finished e is {0}", e);
            }
        }

        /// <summary>
        /// After a rule run, notifies that the sample waits for micro review for the target's
        /// report type. A missing accessor, sample or target ends early and writes the trace.
        /// </summary>
        private void OnRuleRunned(object sender, RuleRunnedEventArgs e)
        {
            bool isSuccess = false;
            try
            {
                if (null == e || null == e.Accessor)
                {
                    return;
                }

                ISample sample = RuleRouteService.Instance.FindSample(e.Accessor);
                if (null == sample)
                {
                    return;
                }

                RuleTargetInfo target = e.TargetInfo;
                if (null == target)
                {
                    return;
                }

                ReportService.Instance.NotifySampleWaitMicro(sample, target.ReportType);
                isSuccess = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "AutoAnalyzeApp.OnRuleRunned: finished, e is {0}", e);
            }
        }

        /// <summary>
        /// Finds the sample for an invalid-sample order by work day, ID and item type. If none
        /// exists, it creates a result-matching sample with the query time as creation time and
        /// adds it. isSuccess becomes true only when Add fails, and only then is the trace written.
        /// A missing repository returns before any trace.
        /// </summary>
        private void OnReportServiceOrderingInvalidSample(object sender, InvalidSampleOrderEventArgs e)
        {
            ISampleRepository reps = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
            if (null == reps)
            {
                return;
            }

            ISample querySample = null;
            ISample sample = null;
            bool addRes = false;
            bool isSuccess = false;
            try
            {
                WorkDay wd = e.WorkDay;
                AnalyzerQuery query = e.Query;
                string sampleId = query.SampleID;
                ItemType projectType = query.ProjectType;
                querySample = reps.Query(wd, sampleId, projectType);
                if (null != querySample)
                {
                    e.Sample = querySample;
                    return;
                }
                SampleInfo info = new SampleInfo() { CreateTime = e.QueryTime, SampleID = sampleId, ItemType = projectType };
                bool isDirectTransmitQCSample = false;
                sample = SampleFactory.Instance.CreateResultMatchingSample(info, isDirectTransmitQCSample);
                e.Sample = sample;
                addRes = reps.Add(sample);
                isSuccess = isSuccess || !addRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(isSuccess, "AutoAnalayzeApp.OnReportServiceOrderingInvalidSample:fail, e is {0}, addRes is {1}.", e, addRes);
            }
        }

        /// <summary>
        /// Picks the sample that arriving results belong to, in this order: the sample already
        /// related to the tube; a stored sample from the work day of the analyze time; for
        /// background IDs, an earlier background sample with the same work day, ID, instrument,
        /// time and item type; finally, a new result-matching sample added to the repository.
        /// Background IDs skip the first two lookups.
        /// </summary>
        private void OnReportServicePrepareResultArrivingSample(object sender, ResultArrivingPrepareEventArgs e)
        {
            bool isSuccess = false;
            ISample queryRes = null;
            ISample sample = null;
            ISampleRepository reps = null;
            ITube tube = null;
            bool addRes = false;
            ItemType projectType = ItemType.None;
            DateTime? analyzeTime = null;
            string sampleId = string.Empty;
            string instrumentSerialNo = string.Empty;
            reps = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
            if (null == reps)
            {
                // This return is outside the try, so a missing repository writes no trace.
                isSuccess = true;
                return;
            }

            try
            {
                AnalyzerResults results = e.Results;
                SampleInfo info = results.SampleInfo;
                sampleId = info.SampleID;
                projectType = info.ItemType;
                tube = e.Tube;
                analyzeTime = results.AnalyzeTime;
                instrumentSerialNo = results.InstrumentSerialNo;
                // A null analyze time ends here with isSuccess true, which writes the fail trace.
                if (null == analyzeTime)
                {
                    isSuccess = true;
                    return;
                }

                bool isBackGround = SampleDataHelper.IsBackground(sampleId);
                ISample related = AnalyzeService.Instance.FindRelateSample(tube, sampleId, projectType);
                if (!isBackGround && null != related)
                {
                    e.Sample = related;
                    return;
                }

                // The work day is computed from the analyze time, not from the current time.
                queryRes = isBackGround ? null : reps.Query(WorkDayHelper.ComputeWorkDay(analyzeTime.Value), sampleId, projectType);
                if (null != queryRes)
                {
                    e.Sample = queryRes;
                    return;
                }

                #region 如果是背景背景样本，则需要查询相同Samplecount对应的样本
                if (isBackGround)
                {
                    //如果相同坐标相同瓶号的背景样本存在，则将后进的替换先进的，即不重新创建，而使用之前的，因为之前的可能涂片过
                    ISample repeatedBackGroudSample = WorkDaySamplesQuerier.Instance.FindBackGroudSample(WorkDayHelper.ComputeWorkDay(analyzeTime.Value), sampleId, instrumentSerialNo, analyzeTime.Value, projectType);
                    if (null != repeatedBackGroudSample)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("ApplicationsHelper.PrepareMatchSample: repeat background sample, analyzeTime is {0}, sampleID is {1}, instrumentSerialNo is {2}, analyzeTime is {3}, projectType is {4}.", analyzeTime.Value, sampleId, instrumentSerialNo, analyzeTime.Value, projectType);
                        e.Sample = repeatedBackGroudSample;
                        return;
                    }
                }
                #endregion

                bool isDirectTransmitQCSample = ApplicationsHelper.IsDirectTransmitQCSample(results.SampleInfo.SampleID);
                sample = SampleFactory.Instance.CreateResultMatchingSample(results.SampleInfo, isDirectTransmitQCSample);
                e.Sample = sample;
                addRes = reps.Add(sample);
                // isSuccess turns true only when Add fails, which is what triggers the fail trace.
                isSuccess = isSuccess || !addRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(isSuccess, "AutoAnalyzeApp.OnReportServicePrepareResultArrivingSample:fail, e is {0}, reps is {1}, querySample is {2}, addRes is {3}.", e, reps, queryRes, addRes);
            }
        }

        /// <summary>
        /// Finds the sample for an order query within the given work day. If none exists, it
        /// creates a querying sample with the event's creation time and stores it. The new sample
        /// is returned through e even when Add fails. That failure, or a missing repository, is
        /// what writes the fail trace.
        /// </summary>
        private void OnReportServicePrepareQueryingOrderSample(object sender, QueryingSamplePrepareEventArgs e)
        {
            ISampleRepository reps = null;
            ISample queryRes = null;
            bool addRes = false;
            bool isSuccess = false;
            try
            {
                reps = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
                if (null == reps)
                {
                    isSuccess = true;
                    return;
                }

                AnalyzerQuery query = e.Query;
                WorkDay workday = e.Workday;
                queryRes = reps.Query(workday, query.SampleID, query.ProjectType);
                if (null != queryRes)
                {
                    e.Sample = queryRes;
                    return;
                }

                bool isDirectTransmitQCSample = ApplicationsHelper.IsDirectTransmitQCSample(query.SampleID);
                ISample sample = SampleFactory.Instance.CreateQueringSample(e.CreateTime, query, isDirectTransmitQCSample);
                addRes = reps.Add(sample);
                e.Sample = sample;
                isSuccess = isSuccess || !addRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(isSuccess, "AutoAnalyzeApp.OnReportServicePrepareQueryingOrderSample:fail, e is {0}, reps is {1}, queryRes is {2}, addRes is {3}.", e, reps, queryRes, addRes);
            }
        }

        /// <summary>
        /// Delegates history preparation for the event's sample to ApplicationsHelper.
        /// </summary>
        private void OnReportServicePreparingSampleHistory(object sender, SampleHistoryPrepareEventArgs e)
        {
            ISample sample = e.Sample;
            e.History = ApplicationsHelper.PrepareSampleHistory(sample);
        }

        /// <summary>
        /// Fills the order user state for this sample and analyzer, then lets AnalyzeService build
        /// the response, tube order and query state. The user state is cast, so it must be an
        /// OrderUserState.
        /// </summary>
        private void OnReportServiceOrderingSample(object sender, SampleOrderEventArgs e)
        {
            AnalyzerQuery query = e.Query;
            IAnalyzer analyzer = e.Analyzer;
            IOrderUserState orderUserState = e.OrderUserState;
            ITube tube = e.Tube;
            ILis lis = e.Lis;
            ISample sample = e.Sample;
            ITubeOrder tubeOrder = null;
            SampleQueryState queryState = SampleQueryState.OK;
            ISampleHistory history = e.SampleHistory;
            ApplicationsHelper.FillOrderUserState((OrderUserState)orderUserState, sample, analyzer);
            AnalyzerResponse order = AnalyzeService.Instance.QueryOrder(query, analyzer, tube, lis, sample.CreateTime, orderUserState, history, out tubeOrder, out queryState);

            e.Order = order;
            e.TubeOrder = tubeOrder;
            e.QueryState = queryState;
        }

        /// <summary>
        /// Reorder counterpart. It fills the user state the same way, then AnalyzeService.ReOrder
        /// reports whether anything was updated, the hasRelisFail flag and the resulting tube
        /// order.
        /// </summary>
        private void OnReportServiceReorderingSample(object sender, SampleReorderEventArgs e)
        {
            ISample sample = e.Sample;
            ITube tube = e.Tube;
            IAnalyzer analyzer = e.Analyzer;
            IOrderUserState orderUserState = e.OrderUserState;
            AnalyzerQuery query = e.Query;
            ILis lis = e.Lis;
            ISampleHistory history = e.SampleHistory;
            bool hasRelisFail = false;
            ITubeOrder tubeOrder = null;
            ApplicationsHelper.FillOrderUserState((OrderUserState)orderUserState, sample, analyzer);
            bool isUpdated = AnalyzeService.Instance.ReOrder(sample, tube, analyzer, lis, query, orderUserState, history, out tubeOrder, out hasRelisFail);
            e.IsUpdated = isUpdated;
            e.HasRelisFail = hasRelisFail;
            e.TubeOrder = tubeOrder;
        }

        /// <summary>
        /// Reports whether the related sample still exists in the repository, by its identifier;
        /// null args are only traced.
        /// </summary>
        private void OnCheckRelateSampleValidtion(object sender, CheckValidationEventArgs args)
        {
            if (null == args)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.OnCheckRelateSampleValidtion:fail, args is {0}.", args);
                return;
            }

            ISampleRepository reps = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
            args.IsRelateValid = reps.IsSampleExist(args.Sample.SampleIdentifier);
        }

        /// <summary>
        /// Triggers an invalid-sample LIS order only for Scan dispatches that carry an
        /// AnalyzerQuery as details and a tube, and only while a LIS is active.
        /// </summary>
        private void CheckAndTriggerInvalidSampleLisOrder(AnalyzerDispatchTubeEventArgs args)
        {
            ILis lis = LisActivateService.Instance.ActiveLis;
            AnalyzerQuery query = (null == args) ? null : args.Details as AnalyzerQuery;
            ITube tube = (null == args) ? null : args.Tube;
            if (null == args || null == lis || null == query || null == tube)
            {
                return;
            }

            if (args.Action != AnalyzerDispatchTubeAction.Scan)
            {
                return;
            }

            ReportService.Instance.OrderInvalid(query, tube, lis);
        }

        /// <summary>
        /// 试管医嘱状态变化时，更新分析仪中的试管医嘱并保存分析仪
        /// </summary>
        public void OnTubeOrderStateChanged(object sender, TubeOrderChangedEventArgs e)
        {
            // UpdateState starts false, so every early return reports failure. It becomes true
            // only after the analyzer accepted the tube order change and the analyzer was saved.
            e.UpdateState = false;
            IAnalyzer analyzer = sender as IAnalyzer;
            TubeOrderData tubeOrder = e.TubeOrder;
            if (null == analyzer || null == tubeOrder)
            {
                return;
            }
            bool isSuccess = false;
            bool updateTubeOrderRet = false;
            bool updateAnalyzerRet = false;
            try
            {

                IAnalyzerRepository anaylzerRepo = RepositoryFactory.GetRepository(typeof(IAnalyzer)) as IAnalyzerRepository;

                // The analyzer is saved to the repository only when the tube order update on it
                // succeeded.
                updateTubeOrderRet = analyzer.UpdateTubeOrderIncludeState(tubeOrder);
                if (!updateTubeOrderRet)
                {
                    return;
                }

                updateAnalyzerRet = anaylzerRepo.Update(analyzer);
                if (!updateAnalyzerRet)
                {
                    return;
                }

                isSuccess = true;
                e.UpdateState = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("AutoAnalyzeApp.OnTubeOrderStateChanged:fail, isSuccess is {0}, analyzer is {1}, UpdateTubeOrder is {2}, respUpdate is {3}.", isSuccess, analyzer, updateTubeOrderRet, updateAnalyzerRet);
                }
            }
        }
        #endregion
        #region 辅助类
        /// <summary>
        /// Holds one order query's inputs between classification and tube resolution.
        /// OrderAndRelateToTube runs first and ResolveTube afterwards, and each subclass resolves
        /// with what its ordering step stored.
        /// </summary>
        private abstract class TubeOrderingState
        {
            private DateTime createTime = DateTime.MinValue;
            /// <summary>
            /// 创建时间
            /// </summary>
            public DateTime CreateTime
            {
                get { return createTime; }
                set { createTime = value; }
            }

            private AnalyzerQuery query;
            /// <summary>
            /// 仪器查询信息
            /// </summary>
            public AnalyzerQuery Query
            {
                get { return query; }
                set { query = value; }
            }

            private IAnalyzer analyzer;
            /// <summary>
            /// 分析仪接口
            /// </summary>
            public IAnalyzer Analyzer
            {
                get { return analyzer; }
                set { analyzer = value; }
            }

            private ITube tube;
            /// <summary>
            /// 关联TUBE
            /// </summary>
            public ITube Tube
            {
                get { return tube; }
                set { tube = value; }
            }

            /// <summary>
            /// Set from the tube by FillDefaultOrderingStateFields before ordering, then passed to
            /// the relate calls.
            /// </summary>
            private TubeInstrumentQueryingStatus queryingStatusBefore;
            /// <summary>
            /// 查询状态变化前的状态
            /// </summary>
            public TubeInstrumentQueryingStatus QueryingStatusBefore
            {
                get { return queryingStatusBefore; }
                set { queryingStatusBefore = value; }
            }

            public abstract bool OrderAndRelateToTube();
            public abstract bool ResolveTube();

            public override string ToString()
            {
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "createTime={0}, query={1}, analyzer={2}, tube={3}, queryingStatusBefore={4}", createTime, query, analyzer, tube, queryingStatusBefore);
            }
        }

        /// <summary>
        /// Orders a consistency sample with the active blood routine reference range. When a sample
        /// comes back, its group is related to the tube with the order's skip-analyze flag and
        /// analyze mode. The sample is saved only when the order result type reports a change.
        /// </summary>
        private class ConsistencyTubeOrderingState : TubeOrderingState
        {
            /// <summary>
            /// Kept so ResolveTube uses the same consistency sample that ordering produced; it is
            /// null if ordering did not run or returned nothing.
            /// </summary>
            private OrderConsistencySampleOperationResult consistencyOrderResult;

            public override bool OrderAndRelateToTube()
            {
                bool res = false;
                IRefRange range = RefRangeActivateService.Instance.GetActiveRefRange(ReportType.BloodRoutine);
                consistencyOrderResult = ConsistencyGroupService.Instance.Order(CreateTime, Query, Analyzer, Tube, range, true);
                IConsistencySample sample = null == consistencyOrderResult ? null : consistencyOrderResult.ConsistencySample;
                bool skipAnalyze = null != consistencyOrderResult && consistencyOrderResult.SkipAnalyze;
                string analyzeMode = null != consistencyOrderResult ? consistencyOrderResult.AnalyzeMode : string.Empty;
                if (null != sample)
                {
                    res = AnalyzeService.Instance.RelateConsistencyGroupToTube(sample, Tube, QueryingStatusBefore, skipAnalyze, analyzeMode);
                    if (consistencyOrderResult.Type.IsChanged())
                    {
                        ApplicationsHelper.UpdateConsistencySample(sample);
                    }
                }

                return res;
            }

            /// <summary>
            /// Resolves with the ordered consistency sample, or with null when ordering returned no
            /// result.
            /// </summary>
            public override bool ResolveTube()
            {
                return AnalyzeService.Instance.ResolveConsistencyTube(null == consistencyOrderResult ? null : consistencyOrderResult.ConsistencySample, Tube);
            }

            public override string ToString()
            {
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "ConsistencyTubeOrderingState({0}, consistencyOrderResult={1})", base.ToString(), consistencyOrderResult);
            }
        }

        /// <summary>
        /// Orders an ordinary sample through ReportService with the active LIS and a freshly filled
        /// user state. It then relates the sample to the tube, starts TAT, and saves sample changes
        /// and history.
        /// </summary>
        private class SampleOrderingState : TubeOrderingState
        {
            private OrderSampleOperationResult orderResult;

            public override bool OrderAndRelateToTube()
            {
                bool orderAndRelateRes = false;

                OrderUserState orderUserState = new OrderUserState();
                ApplicationsHelper.FillOrderUserState(orderUserState, null, Analyzer);

                orderResult = ReportService.Instance.Order(CreateTime, Query, Analyzer, Tube, LisActivateService.Instance.ActiveLis, true, orderUserState);
                ISample sample = null == orderResult ? null : orderResult.Sample;
                bool skipAnalzye = null != orderResult && orderResult.SkipAnalyze;
                if (null != sample)
                {
                    orderAndRelateRes = AnalyzeService.Instance.RelateSampleToTube(sample, Tube, QueryingStatusBefore, true, skipAnalzye, false);
                    //根据查询结果通知TAT开始，因为上面已经更新了查询状态，所以这里不必须判断是否orderAndRelateRes为true
                    ReportService.Instance.NotitySampleBeginTAT(sample);
                }

                // The sample is saved only when the order result type reports a change. The
                // history is saved whenever the result carries one.
                if (null != orderResult && orderResult.Type.IsChanged())
                {
                    ApplicationsHelper.UpdateSample(sample, OperateType.Default);
                }
                ISampleHistory history = null == orderResult ? null : orderResult.History;

                if (null != history)
                {
                    ApplicationsHelper.UpdateSampleHistory(history);
                }
                return orderAndRelateRes;
            }

            public override bool ResolveTube()
            {
                return AnalyzeService.Instance.ResolveTube(null == orderResult ? null : orderResult.Sample, Tube);
            }

            public override string ToString()
            {
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "SampleOrderingState({0}, orderResult={1})", base.ToString(), orderResult);
            }
        }

        /// <summary>
        /// Base of the result handlers. Callers run HandleAndMergeResult inside their try and
        /// DirectTransmit in their finally, so DirectTransmit runs even after a merge that stopped
        /// partway.
        /// </summary>
        private abstract class HandingResultState
        {
            private IAnalyzer analyzer;
            /// <summary>
            /// 结果产生来源仪器
            /// </summary>
            public IAnalyzer Analyzer
            {
                get { return analyzer; }
                set { analyzer = value; }
            }

            private ITube tube;
            /// <summary>
            /// 关联TUBE
            /// </summary>
            public ITube Tube
            {
                get { return tube; }
                set { tube = value; }
            }

            public abstract void HandleAndMergeResult();
            public abstract void DirectTransmit();

            public override string ToString()
            {
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "analyzer={0}, tube={1}", analyzer, tube);
            }

            /// <summary>
            /// 合并结果后，若有报告变为已审核状态，则通知样本审核
            /// </summary>
            internal static void CheckAndNotifySampleAuditAfterMergeResults(ISample sample, IList<ReportType> reportTypes, Dictionary<ReportType, SampleState> reportStatesBefore)
            {
                if (null == sample)
                {
                    return;
                }

                // Compares each report's state after the merge with the state saved before it.
                // Example: a report that moved from WaitManualAudit to AutoAudited triggers one
                // notification for all given report types. A report that was already AutoAudited
                // before does not.
                Dictionary<ReportType, SampleState> reportStatesAfter = reportTypes.ToDictionary(t => t, t => sample.GetReportState(t));
                bool hasNewAudited = reportTypes.Any(t => reportStatesBefore.ContainsKey(t) && reportStatesAfter.ContainsKey(t)
                    && reportStatesBefore[t] != SampleState.AutoAudited && reportStatesAfter[t] == SampleState.AutoAudited);
                if (hasNewAudited)
                {
                    ReportService.Instance.NotifySampleAudited(sample, reportTypes);
                }
            }
        }

        /// <summary>
        /// Consistency result handler. It prepares the consistency sample, group and matched tests
        /// from the results, matches the reference group with the active blood routine range,
        /// updates testing info, and saves sample and group when a sample exists. DirectTransmit
        /// does nothing for this type.
        /// </summary>
        private class HandlingConsistentResultState : HandingResultState
        {
            private AnalyzerResults analyzerResults;
            /// <summary>
            /// 分析仪传输的结果
            /// </summary>
            public AnalyzerResults AnalyzerResults
            {
                set { analyzerResults = value; }
                get { return analyzerResults; }
            }
            
            #region Handling Variable
            /// <summary>
            /// Created per handler instance and filled by PrepareConsistencySample; the sample and
            /// group are read from it afterwards.
            /// </summary>
            private PrepareConsistencySampleState state = new PrepareConsistencySampleState();
            private List<IConsistencyTest> matchedTests = null;
            private bool updateSampleRes = false;
            private bool updateGroupRes = false;
            private bool updateTestingInfo = false;
            #endregion

            AutoExamChannelNativeMethods.ExamSource source = AutoExamChannelNativeMethods.ExamSource.EXAMSOURCE_AUTO;
            private bool isConstainBlood = false;


            public override void HandleAndMergeResult()
            {
                ApplicationsHelper.PrepareConsistencySample(state, analyzerResults, Tube, Analyzer, out matchedTests);
                IConsistencySample sample = state.ConsistencySample;
                IConsistencyGroup group = state.Group;
                if (null != sample)
                {
                    bool isInvalid = sample.IsInvalid;
                    ConsistencyGroupService.Instance.MatchRefGroup(sample, RefRangeActivateService.Instance.GetActiveRefRange(ReportType.BloodRoutine));
                }

                if (isConstainBlood)
                {
                    //不管是lis分析省条码模式还是职检样本样，都认为用户结果无效
                    source = AutoExamChannelNativeMethods.ExamSource.EXAMSOURCE_AUTO;
                }

                // Runs even when no consistency sample was prepared, and then receives a null
                // sample.
                updateTestingInfo = AnalyzeService.Instance.AutoUpdateConsistencyTestingInfo(sample, Analyzer, source);
                
                if (null != sample)
                {
                    updateSampleRes = ApplicationsHelper.UpdateConsistencySample(sample);
                    updateGroupRes = ApplicationsHelper.UpdateConsistencyGroup(group, sample, matchedTests);
                }
            }

            public override void DirectTransmit()
            {
            }

            public override string ToString()
            {
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "HandlingConsistentResultState({0}, state is {0}, analyzerResults is {1}, updateSampleRes is {2}, updateGroupRes is {3}, updateTestingInfo is {4}, isConstainBlood is {5}, source is {6})", base.ToString(), analyzerResults, updateSampleRes, updateGroupRes, updateTestingInfo, isConstainBlood, source);
            }
        }

        /// <summary>
        /// Blood routine result handler. The merge prepares the sample; for valid IDs it corrects
        /// CRP and keeps the current CRP test. It then matches reference groups, calculates custom
        /// parameters, auto-classifies, notifies audit and arrival, and saves. The isTransmit flag
        /// from auto classification decides whether DirectTransmit still has to send.
        /// </summary>
        private class HandlingBloodRoutineResultState : HandingResultState
        {
            private AnalyzerResult result;
            /// <summary>
            /// 分析仪传输的结果
            /// </summary>
            public AnalyzerResult Result
            {
                set { result = value; }
                get { return this.result; }
            }

            #region Handling Variable
            private PrepareSampleState state = new PrepareSampleState();
            private bool autoClassifyRes = false;
            private bool isTransmit = false;
            private bool updateSampleRes = false;
            private bool updateHistoryRes = false;
            /// <summary>
            /// Captured after the CRP correction, so DirectTransmit can resend the CRP test when
            /// that is configured.
            /// </summary>
            private ITest crpTest = null;
            #endregion

            public override void HandleAndMergeResult()
            {
                ApplicationsHelper.PrepareSample(state, result, Tube);
                ISample sample = state.Sample;
                if (null != sample)
                {
                    if (!SampleDataHelper.IsSampleInvalid(result.SampleInfo.SampleID))
                    {
                        SampleOperateService.Instance.CorrectSampleCrp(Analyzer, sample, sample.SampleInfo.SampleID);
                        crpTest = sample.GetCurrentTest(TestType.Crp);
                        //抽血结果到达后通知TAT开始
                        ReportService.Instance.NotitySampleBeginTAT(sample);
                    }

                    ReportService.Instance.MatchRefGroup(sample, InstrumentService.Instruments);
                    ReportService.Instance.CalculateCustomParams(sample, ConfigProvider.ReadConfig<UserCustomParamConfig>(), UnitContext.Instance.CurrentParamUnit);
                }

                //其实只有CBC
                IList<ReportType> reportTypes = new ReportType[] { result.TestType.GetReport() };
                // The states are recorded before classification, so a report newly auto-audited by
                // AutoClassify can be detected. A missing sample maps to SampleState.None.
                Dictionary<ReportType, SampleState> statesBefore = reportTypes.ToDictionary(t => t, t => sample == null ? SampleState.None : sample.GetReportState(t));
                SampleAutoClassifyStatus autoClassifyStatus = ReportService.Instance.PrepareAutoClassifyStatusForAnalyze(sample, new List<TestType>() { result.TestType });
                autoClassifyRes = ApplicationsHelper.AutoClassify(Analyzer, autoClassifyStatus, state.RecentReexamTests, state.History, AutoExamChannelNativeMethods.ExamSource.EXAMSOURCE_AUTO, out isTransmit);
                if (null != sample)
                {
                    HandingResultState.CheckAndNotifySampleAuditAfterMergeResults(sample, reportTypes, statesBefore);
                    //通知道计数仪器结果的到达事情
                    ReportService.Instance.NotifySampleArrived(sample, reportTypes);
                }

                updateSampleRes = ApplicationsHelper.UpdateSample(sample, OperateType.Default);
                updateHistoryRes = ApplicationsHelper.UpdateSampleHistory(state.History);
            }

            /// <summary>
            /// Sends only when auto classification did not already transmit. Without a prepared
            /// sample, a sample is built from the result. The tests are the recent reexam tests
            /// when present, otherwise the current tests of effective reports of this report type.
            /// The CRP test is appended when ReCommAfterCRPCorrect is on and the test has an
            /// analyse time.
            /// </summary>
            public override void DirectTransmit()
            {
                if (!isTransmit)
                {
                    ReportType reportType = result.TestType.GetReport();
                    bool isDirectTransmitQCSample = ApplicationsHelper.IsDirectTransmitQCSample(result.SampleInfo.SampleID);
                    ISample sample = (null != state.Sample ? state.Sample : SampleFactory.Instance.Create(result.SampleInfo, result.PatientInfo, result.ObservationInfo, result.AnalyzeInfo, result.GraphData, result.TestParameters, result.Alarms, isDirectTransmitQCSample));
                    List<ITest> tests = null == state.RecentReexamTests ? 
                        sample.EffectiveReports.Where(r => r.Type == reportType).SelectMany(r => r.CurrentTests).ToList() : state.RecentReexamTests.ToList();
                    ServerTransmitConfig serverTransmitConfig = ConfigProvider.ReadConfig<ServerTransmitConfig>();
                    bool crpCorretionResend = serverTransmitConfig.TransmitInfo.ReCommAfterCRPCorrect;
                    if (crpCorretionResend && null != crpTest)
                    {
                        if (crpTest.AnalyseInfo.AnalyseTime.HasValue)
                        {
                            tests.Add(crpTest);
                        }
                    }
                    ApplicationsHelper.DirectTransmitSample(sample, tests, TransmitReason.Default);
                }
            }

            public override string ToString()
            {
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "HandlingBloodRoutineResultState({0}, isTransmit is {1}, state is {2}, autoClassifyRes is {3}, updateSampleRes is {4}, updateHistoryRes is {5})", base.ToString(), isTransmit, state, autoClassifyRes, updateSampleRes, updateHistoryRes);
            }
        }

        /// <summary>
        /// CRP result handler. Its merge steps match the blood routine handler, except that no CRP
        /// test is kept. DirectTransmit sends only the sample's CRP tests.
        /// </summary>
        private class HandlingCrpResultState : HandingResultState
        {
            private AnalyzerCrpResult result;
            /// <summary>
            /// 分析仪传输的结果
            /// </summary>
            public AnalyzerCrpResult Result
            {
                set { result = value; }
                get { return this.result; }
            }

            #region Handling Variable
            private PrepareSampleState state = new PrepareSampleState();
            private bool autoClassifyRes = false;
            private bool isTransmit = false;
            private bool updateSampleRes = false;
            private bool updateHistoryRes = false;
            #endregion

            public override void HandleAndMergeResult()
            {
                ApplicationsHelper.PrepareSample(state, result, Tube);
                ISample sample = state.Sample;
                if (null != sample)
                {
                    if (!SampleDataHelper.IsSampleInvalid(result.SampleInfo.SampleID))
                    {
                        SampleOperateService.Instance.CorrectSampleCrp(Analyzer, sample, sample.SampleInfo.SampleID);
                        //抽血结果到达后通知TAT开始
                        ReportService.Instance.NotitySampleBeginTAT(sample);
                    }

                    ReportService.Instance.MatchRefGroup(sample, InstrumentService.Instruments);
                    ReportService.Instance.CalculateCustomParams(sample, ConfigProvider.ReadConfig<UserCustomParamConfig>(), UnitContext.Instance.CurrentParamUnit);
                }

                //其实只有CBC
                IList<ReportType> reportTypes = new ReportType[] { result.TestType.GetReport() };
                Dictionary<ReportType, SampleState> statesBefore = reportTypes.ToDictionary(t => t, t => sample == null ? SampleState.None : sample.GetReportState(t));
                SampleAutoClassifyStatus autoClassifyStatus = ReportService.Instance.PrepareAutoClassifyStatusForAnalyze(sample, new List<TestType>() { result.TestType });
                autoClassifyRes = ApplicationsHelper.AutoClassify(Analyzer, autoClassifyStatus, state.RecentReexamTests, state.History, AutoExamChannelNativeMethods.ExamSource.EXAMSOURCE_AUTO, out isTransmit);
                if (null != sample)
                {
                    HandingResultState.CheckAndNotifySampleAuditAfterMergeResults(sample, reportTypes, statesBefore);
                    //通知道计数仪器结果的到达事情
                    ReportService.Instance.NotifySampleArrived(sample, reportTypes);
                }

                updateSampleRes = ApplicationsHelper.UpdateSample(sample, OperateType.Default);
                updateHistoryRes = ApplicationsHelper.UpdateSampleHistory(state.History);
            }

            public override void DirectTransmit()
            {
                if (!isTransmit)
                {
                    bool isDirectTransmitQCSample = ApplicationsHelper.IsDirectTransmitQCSample(result.SampleInfo.SampleID);
                    // When no sample was prepared, one is built from the result's sample info,
                    // analyze info, parameters and alarms before sending.
                    ISample sample = (null != state.Sample ? state.Sample : SampleFactory.Instance.Create(result.SampleInfo, result.AnalyzeInfo, result.Parameters, result.Alaram, isDirectTransmitQCSample));
                    ApplicationsHelper.DirectTransmitSample(sample, sample.Tests.Where(t => t.Type == TestType.Crp).ToList(), TransmitReason.Default);
                }
            }

            public override string ToString()
            {
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "HandlingCrpResultState({0}, result is {1}, state is {2}, autoClassifyRes is {3}, isTransmit is {4}, updateSampleRes is {5}, updateHistoryRes is {6})", base.ToString(), result, state, autoClassifyRes, isTransmit, updateSampleRes, updateHistoryRes);
            }
        }

        /// <summary>
        /// Handler for a multi-result batch. The sample and matched tests come from PrepareSample
        /// over all results, and the report types are the distinct ones across all results.
        /// DirectTransmit sends only the matched tests.
        /// </summary>
        private class HandlingCommonResultsState : HandingResultState
        {
            private AnalyzerResults analyzerResults;
            /// <summary>
            /// 分析仪传输的结果
            /// </summary>
            public AnalyzerResults AnalyzerResults
            {
                set { analyzerResults = value; }
                get { return analyzerResults; }
            }

            #region Handling Variable
            private PrepareSampleState state = new PrepareSampleState();
            private List<ITest> matchedTests = null;
            private bool autoClassifyRes = false;
            private bool isTransmit = false;
            private bool updateSampleRes = false;
            private bool updateHistoryRes = false;
            #endregion

            AutoExamChannelNativeMethods.ExamSource source = AutoExamChannelNativeMethods.ExamSource.EXAMSOURCE_AUTO;
            private bool isConstainBlood = false;

            public override void HandleAndMergeResult()
            {
                ApplicationsHelper.PrepareSample(state, analyzerResults, Tube, Analyzer, out matchedTests);
                ISample sample = state.Sample;
                if (null != sample)
                {
                    if (!SampleDataHelper.IsSampleInvalid(analyzerResults.SampleInfo.SampleID))
                    {
                        //顺序不能改变，需要优先修正客户端原始结果后再矫正仪器数据库中的CRP值,同时通知客户端刷新
                        SampleOperateService.Instance.CorrectSampleCrp(Analyzer, sample, sample.SampleInfo.SampleID);
                        //抽血结果到达后通知TAT开始
                        ReportService.Instance.NotitySampleBeginTAT(sample);
                    }

                    ReportService.Instance.MatchRefGroup(sample, InstrumentService.Instruments);
                    ReportService.Instance.CalculateCustomParams(sample, ConfigProvider.ReadConfig<UserCustomParamConfig>(), UnitContext.Instance.CurrentParamUnit);
                }

                if (ContainSupportAutoReexamTestResult(analyzerResults))
                {
                    source = AutoExamChannelNativeMethods.ExamSource.EXAMSOURCE_AUTO;
                }

                // Example: three results whose test types map to two report types give two entries
                // here, and so two states to compare.
                IList<ReportType> reportTypes = analyzerResults.Results.Select(r => r.TestType.GetReport()).Distinct().ToArray();
                Dictionary<ReportType, SampleState> statesBefore = reportTypes.ToDictionary(t => t, t => sample == null ? SampleState.None : sample.GetReportState(t));
                SampleAutoClassifyStatus autoClassifyStatus = ReportService.Instance.PrepareAutoClassifyStatusForAnalyze(sample, analyzerResults.Results.Select(r => r.TestType).ToList());
                autoClassifyRes = ApplicationsHelper.AutoClassify(Analyzer, autoClassifyStatus, state.RecentReexamTests, state.History, source, out isTransmit);
                if (null != sample)
                {
                    HandingResultState.CheckAndNotifySampleAuditAfterMergeResults(sample, reportTypes, statesBefore);
                    //通知道计数仪器结果的到达事情
                    ReportService.Instance.NotifySampleArrived(sample, reportTypes);
                }

                updateSampleRes = ApplicationsHelper.UpdateSample(sample, OperateType.Default);
                updateHistoryRes = ApplicationsHelper.UpdateSampleHistory(state.History);
            }

            public override void DirectTransmit()
            {
                if (!isTransmit)
                {
                    ISample sample = (null != state.Sample ? state.Sample : null);
                    ApplicationsHelper.DirectTransmitSample(sample, matchedTests, TransmitReason.Default);
                }
            }

            public override string ToString()
            {
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "HandlingCommonResultsState({0}, analyzerResults is {1}, state is {2}, autoClassifyRes is {3}, isTransmit is {4}, updateSampleRes is {5}, updateHistoryRes is {6}, source is {7}, isConstainBlood is {8})", base.ToString(), analyzerResults, state, autoClassifyRes, isTransmit, updateSampleRes, updateHistoryRes, source, isConstainBlood);
            }

            /// <summary>
            /// True when the test type of any result is an auto reexam test; null results give
            /// false.
            /// </summary>
            private bool ContainSupportAutoReexamTestResult(AnalyzerResults results)
            {
                if (null == results)
                {
                    return false;
                }

                List<AnalyzerResultBase> resultList = results.Results;
                return resultList.Any(p => TestTypeHelper.IsAutoReexamTest(p.TestType));
            }
        }
        #endregion
    }
}
