/*
 * Keeps each instrument's quality-control out-of-control status current and pushes it to the
 * analyzers. Init queues a full recalculation and subscribes handlers to batch updates, config,
 * time, work-day, analyzer-reset and instrument-sync events. Each recalculation handler queues a
 * job on a named ActionCasualWorker rather than calculating inline. The calculation job builds
 * per-instrument parameters from the stored LJ batches, asks OutOfControlService for a status and
 * caches it. It then queues a second job on a separate synchronization worker, which hands the
 * cached statuses to the matching IAnalyzer; Uninit only removes the handlers.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using GenericLogger = Quavito.Hematology.Logger.GenericLogger<Quavito.Hematology.Logger.TraceLogger>;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 自动计算并同步仪器质控失控状态
    /// </summary>
    internal class AutoQCApp
    {
        #region Construction

        public AutoQCApp()
        {
        }

        #endregion

        #region 成员定义

        /// <summary>
        /// 计算仪器质控失控机制的DelayWorker名
        /// </summary>
        private const string calculateOutOfControlStatusWorkerName = "CalculateOutOfControlStatusWorker";

        /// <summary>
        /// 同步仪器质控失控机制状态的DelayWorker名
        /// </summary>
        private const string synchronizeOutOfControlStatusWorkerName = "synchronizeOutOfControlStatusWorkerName";

        #endregion

        /// <summary>
        /// Shared instance created by the static field initializer at the end of the class.
        /// </summary>
        public static AutoQCApp Instance 
        {
            get 
            {
                return instance;
            }
        }

        /// <summary>
        /// 手工质控子模块的初始化
        /// </summary>
        public bool Init()
        {
            // Returns true whenever no exception escapes; an exception from either step propagates
            // to the caller after the finally block writes the log line. The recalculation is only
            // queued here, so the handlers are attached before it necessarily runs.
            try
            {
                BeginCalculateAllAnalyzersQCOutOfControlStatus();
                //注册事件
                RegisterEvents();

                return true;
            }
            finally
            {
                GenericLogger.RecordInfo("AutoQCApp.Init:finished.");
            }
        }

        /// <summary>
        /// 手工质控子模块的去初始化
        /// </summary>
        public bool Uninit()
        {
            // Only detaches the handlers; jobs already queued on the workers still run, and cached
            // statuses are left as they are.
            try
            {
                //去注册事件
                UnregisterEvents();

                return true;
            }
            finally
            {
                GenericLogger.RecordInfo("AutoQCApp.Uninit:finished.");
            }
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegisterEvents()
        {
            //避免重复注册
            UnregisterEvents();

            // All six subscriptions depend on this lookup: when the repository is missing, the
            // method returns before attaching any handler, not just the batch one.
            ILJQCBatchRepository ljQcBatchRepository = (ILJQCBatchRepository)RepositoryFactory.GetRepository(typeof(ILJQCBatch));
            if (null == ljQcBatchRepository)
            {
                return;
            }

            //添加质控批状态时计算质控失控状态
            ljQcBatchRepository.BatchUpdated += OnAddQCControlStatusCalculate;            
            //添加仪器状态时，同步仪器质控失控状态
            AnalyzerEventsListener.Instance.SyncInstrumentStatus += OnSyncQCInstrumentControlStatus;
            //修改失控规则配置和质控模式配置时计算质控失控状态
            ConfigProvider.ConfigUpdated += OnConfigUpdated;
            
            //当改变软件运行模式或者改变运行机构配置项时计算质控失控状态
            AnalyzerActivateService.Instance.AnalyzersStatusReset += OnAnalyzersReset;
            //当客户修改时间格式时计算计算质控失控状态
            MRTimeEvent.Instance.TimeChanged += OnTimeChanged;
            //当修改工作日配置项时计算质控失控状态
            WorkDayService.Instance.WorkDayChanged += OnWorkDayChanged;
        }

        /// <summary>
        /// 去注册事件
        /// </summary>
        private void UnregisterEvents()
        {
            // Mirrors RegisterEvents: a missing repository skips every removal. Removing a handler
            // that was never added is a no-op for C# events, which is why RegisterEvents can call
            // this first.
            ILJQCBatchRepository ljQcBatchRepository = (ILJQCBatchRepository)RepositoryFactory.GetRepository(typeof(ILJQCBatch));
            if (null == ljQcBatchRepository)
            {
                return;
            }
            //添加质控批状态时计算质控失控状态
            ljQcBatchRepository.BatchUpdated -= OnAddQCControlStatusCalculate;
            //添加仪器状态时，同步仪器质控失控状态
            AnalyzerEventsListener.Instance.SyncInstrumentStatus -= OnSyncQCInstrumentControlStatus;
            // Detaches the handler that reacts to QC rule, QC mode and QC display parameter config
            // changes.
            ConfigProvider.ConfigUpdated -= OnConfigUpdated;
            //当改变软件运行模式或者改变运行机构配置项时计算质控失控状态
            AnalyzerActivateService.Instance.AnalyzersStatusReset -= OnAnalyzersReset;
            //当客户修改时间格式时计算计算质控失控状态
            MRTimeEvent.Instance.TimeChanged -= OnTimeChanged;
            //当修改工作日配置项时计算质控失控状态
            WorkDayService.Instance.WorkDayChanged -= OnWorkDayChanged;
        }

        /// <summary>
        /// 当客户修改时间格式时重新计算质控失控状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTimeChanged(object sender, EventArgs e)
        {
            try
            {
                // Recomputes every active instrument rather than a subset, because the event
                // carries no instrument information.
                BeginCalculateAllAnalyzersQCOutOfControlStatus();
            }
            finally
            {
                GenericLogger.RecordInfo("AutoQCApp.OnTimeChanged:finished.");
            }
        }

        /// <summary>
        /// 当修改工作日配置项时重新计算质控失控状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnWorkDayChanged(object sender, EventArgs e)
        {
            try
            {
                // Same full recalculation as for time changes; the event args carry nothing to
                // narrow it.
                BeginCalculateAllAnalyzersQCOutOfControlStatus();
            }
            finally
            {
                GenericLogger.RecordInfo("AutoQCApp.OnWorkDayChanged:finished.");
            }
        }

        /// <summary>
        /// 改变运行机构之后计算质控失控状态
        /// </summary>
        private void OnAnalyzersReset(object sender, EventArgs e)
        {
            try
            {
                // A reset can change which analyzers are active, and the full run rebuilds the
                // status set from the new active list.
                BeginCalculateAllAnalyzersQCOutOfControlStatus();
            }
            finally
            {
                GenericLogger.RecordInfo("AutoQCApp.OnAnalyzersReset:finished.");
            }
        }

        /// <summary>
        /// 修改失控规则配置和质控模式配置时计算质控失控状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnConfigUpdated(object sender, ConfigEventArgs e)
        {
            //仅当QC失控规则配置、失控规则高级配置和QC定量结果显示参数改变时计算仪器质控失控状态
            IConfigData configData = e.ConfigData;
            // The as-casts yield null for any other config type; e.g. an update of an unrelated
            // config makes all three null and returns without queuing work.
            QCLostRuleConfig qcLostRuleCfg = configData as QCLostRuleConfig;
            QCOufOfControlCfg qcOufOfControlCfg = configData as QCOufOfControlCfg;
            QCParametersDisplayConfig qcParametersDisplayConfig = configData as QCParametersDisplayConfig;
            if ((null == qcLostRuleCfg) && (null == qcOufOfControlCfg) && (null == qcParametersDisplayConfig))
            {
                return;
            }

            BeginCalculateAllAnalyzersQCOutOfControlStatus();
        }

        /// <summary>
        /// 开始计算所有仪器的质控失控状态
        /// </summary>
        private void BeginCalculateAllAnalyzersQCOutOfControlStatus()
        {
            // The empty list is never used for selection when the flag is true, because the job
            // reads the active instruments itself; it only appears in the failure log.
            BeginCalculateInstumentQCOutOfControl(true, new List<string>());
        }

        /// <summary>
        /// 响应质控批状态更新事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAddQCControlStatusCalculate(object sender, QCBatchRepositoryUpdateEventArgs<ILJQCBatch> e)
        {
            // Only the batch's own instrument is recalculated; a null batch or a batch without
            // instrument info is ignored.
            ILJQCBatch qcBatch = e.Batch;
            if (null == qcBatch)
            {
                return;
            }
            QCInstrumentInfo qcInstrumentInfo = qcBatch.InstrumentInfo;
            if (null == qcInstrumentInfo)
            {
                return;
            }
            string instrumentSerialNo = qcInstrumentInfo.SerialNo;

            // Partial mode: cached statuses of other instruments are kept and only this serial
            // number is recomputed.
            BeginCalculateInstumentQCOutOfControl(false, new List<string>() { instrumentSerialNo });
        }

        /// <summary>
        /// 开始计算仪器质控失控状态
        /// </summary>
        /// <param name="isCalculateAllInstruments">是否计算被激活仪器通道的质控失控状态</param>
        /// <param name="instrumentSerialNos">被计算的仪器序列号列表</param>
        private void BeginCalculateInstumentQCOutOfControl(bool isCalculateAllInstruments, IEnumerable<string> instrumentSerialNos)
        {
            // Fails soft: with no worker registered under the name, the request is logged with its
            // serial numbers joined by '+' and dropped.
            ActionCasualWorker worker = CasualWorkersService.Instance.GetWorker<ActionCasualWorker>(calculateOutOfControlStatusWorkerName);
            if (null == worker)
            {
                GenericLogger.RecordInfo("AutoQCApp.BeginCalculateInstumentQCOutOfControl:fail, worker is null, instrumentSerialNos is {0}.", string.Join("+", instrumentSerialNos));
                return;
            }

            // Everything in the delegate runs later on the worker, so the analyzer list is read
            // when the task runs, not when it was requested.
            Action action = delegate()
            {
                List<IAnalyzer> analyzers = AnalyzerActivateService.Instance.Analyzers;
                List<IAnalyzer> analyzerList = (analyzers != null ? analyzers : new List<IAnalyzer>());
                // Flattens every analyzer's IVDs into serial numbers and drops null or empty ones;
                // e.g. an analyzer with IVDs "A" and "" yields just "A". The query is lazy and is
                // evaluated each time it is enumerated.
                IEnumerable<string> allActiveInstrumentSns = analyzerList.SelectMany(a => 
                {
                    return a.IVDs.Select(ivd => { return ivd.SerialNo; });
                }).Where(s =>
                    {
                        return !string.IsNullOrEmpty(s);
                    });

                // In full mode the list passed in is ignored in favour of the active set.
                IEnumerable<string> calculateInstrumentSns = isCalculateAllInstruments ? allActiveInstrumentSns : instrumentSerialNos;

                //删除仪器的质控失控标志
                if (isCalculateAllInstruments)
                {
                    // Clearing before recalculating means an instrument no longer among the active
                    // analyzers keeps no stale flag; partial runs skip this so other instruments'
                    // statuses survive.
                    OutOfControlService.Instance.ClearAllQCInstumentOutOfControlStatus();
                }

                CalculateInstumentQCOutOfControl(calculateInstrumentSns);
            };
            worker.AddTask(action);
        }

        /// <summary>
        /// 开始同步质控失控状态
        /// </summary>
        /// <param name="isSyncAllInstruments">是否同步被激活仪器通道的质控失控状态</param>
        /// <param name="instrumentSerialNos">被计算的仪器序列号列表</param>
        private void BeginSynchronizeQCControlStatus(bool isSyncAllInstruments, IEnumerable<string> instrumentSerialNos)
        {
            // Separate worker from the calculation one, with the same soft failure when no worker
            // is registered under the name.
            ActionCasualWorker worker = CasualWorkersService.Instance.GetWorker<ActionCasualWorker>(synchronizeOutOfControlStatusWorkerName);
            if (null == worker)
            {
                GenericLogger.RecordInfo("AutoQCApp.BeginSynchronizeQCControlStatus:fail, worker is null, instrumentSerialNos is {0}.", string.Join("+", instrumentSerialNos));
                return;
            }

            Action action = delegate()
            {
                // Reads the cached statuses written by CalculateInstumentQCOutOfControl, so it
                // reflects whatever the latest completed calculation stored.
                List<QCInstumentOutOfControlStatus> allInstruments = OutOfControlService.Instance.GetInstrumentControlStatus();
                if (null == allInstruments)
                {
                    return;
                }

                // Partial mode keeps only statuses whose serial number is in the given list; a
                // serial number with no cached status is simply not synchronized.
                IEnumerable<QCInstumentOutOfControlStatus> syncInstruments = isSyncAllInstruments ? allInstruments : allInstruments.Where(status => {
                    return instrumentSerialNos.Contains(status.InstrumentSerialNo);
                });
                
                foreach (QCInstumentOutOfControlStatus statu in syncInstruments)
                {
                    // A status whose instrument does not map to an active analyzer is skipped.
                    IAnalyzer analyzer = AnalyzerActivateService.Instance.GetAnalyzerByInstrumentSerialNo(statu.InstrumentSerialNo);
                    if (null != analyzer)
                    {
                        analyzer.SynchronizeQCControlStatus(statu);
                    }
                }
            };
            worker.AddTask(action);
        }

        /// <summary>
        /// 使用新缓存的质控数据重新计算仪器状态
        /// </summary>
        /// <param name="instrumentSerialNos"></param>
        private void CalculateInstumentQCOutOfControl(IEnumerable<string> instrumentSerialNos)
        {
            string IstrumentName;
            // Each instrument is computed and cached before moving on. After the loop the same
            // sequence is handed to the synchronization job, which enumerates it again later, so
            // in full mode the lazy active-instrument query is re-evaluated then. Synchronization
            // is always partial, so only the instruments handled here are pushed.
            foreach (string sn in instrumentSerialNos)
            {
                //获取仪器名字
                IIVD ivd = AnalyzerActivateService.Instance.GetIVD(sn);
                // Falls back to the serial number as display name when no active IVD has it.
                IstrumentName = (null != ivd) ? ivd.Name : sn;

                //获取仪器的相应质控文件数据
                List<QCFileControlStatusCalculateParams> calculateParamsList = GetQCBatchByInstrument(sn);

                //获取仪器在仪器设置中的质控失控规则设置
                QCOufOfControlCfg configOutOfConfrl = ConfigProvider.ReadConfig<QCOufOfControlCfg>();

                //重新计算质控机制
                QCInstumentOutOfControlStatus controlStatus = OutOfControlService.Instance.CalculateIVDQCControlStatus(calculateParamsList, IstrumentName, sn, configOutOfConfrl);

                //缓存质控失控状态
                OutOfControlService.Instance.UpdateQCInstumentOutOfControlStatus(controlStatus);
            }
            //触发仪器质控警示同步
            BeginSynchronizeQCControlStatus(false, instrumentSerialNos);
        }

        /// <summary>
        /// 获取特定仪器的最近的质控批的数据
        /// </summary>
        /// <param name="instrumentSerialNo"></param>
        private List<QCFileControlStatusCalculateParams> GetQCBatchByInstrument(string instrumentSerialNo)
        {
            // Returns null when the repository or the query result is missing, but an empty list
            // when batches exist and every one is skipped.
            ILJQCBatchRepository batchRepository = (ILJQCBatchRepository)RepositoryFactory.GetRepository(typeof(ILJQCBatch));
            if (null == batchRepository)
            {
                return null;
            }
            ARContainer<ILJQCBatch> qcBatches = batchRepository.QueryByInstrument(instrumentSerialNo);
            if (null == qcBatches)
            {
                return null;
            }
            List<QCFileControlStatusCalculateParams> paramsSequence = new List<QCFileControlStatusCalculateParams>();
            //这里只会有一个质控批，但是勤于封装原则，做了循环
            for (int i = 0; i < qcBatches.Count; i++)
            {
                // A batch is skipped if it or its IVD, quality info or instrument info is missing,
                // so the result may hold fewer entries than the query returned.
                ILJQCBatch qcBatch = qcBatches[i];
                if (null == qcBatch)
                {
                    continue;
                }

                //根据质控批查找IVD的相关信息
                IIVD instrumnet = AnalyzerActivateService.Instance.GetIVD(qcBatch);
                if (null == instrumnet)
                {
                    continue;
                }

                //获取質控顯示參數信息
                QualityInfo qcInfo = QCOperateService.Instance.GetQualityInfo(qcBatch, instrumnet, QCType.LJ);
                if (null == qcInfo)
                {
                    continue;
                }

                QCInstrumentInfo qicInstrumentInfo = qcBatch.InstrumentInfo;
                if (null == qicInstrumentInfo)
                {
                    continue;
                }

                //根据仪器型号、质控通道、分析模式、质控类型和质控结果显示参数的配置查找相应的质控参数
                QCParametersDisplayConfig configEntity = ConfigProvider.ReadConfig<QCParametersDisplayConfig>();
                // Without a saved display config, a default QCDisplayParamsInfo is used so the
                // parameter lookup still runs.
                QCDisplayParamsInfo displayConfig = (null != configEntity) ? configEntity.DisplayParamsInfo : new QCDisplayParamsInfo();
                // Only the batch's own analyze mode is passed, so parameters are selected for that
                // single mode.
                Dictionary<CountChannelType, List<string>> qcParams = InstrumentService.Instance.GetQcParams(instrumnet.InstrumentType, qicInstrumentInfo.InstrumentQCChannelType, new string[] { qcBatch.CountInfo.AnalyzeMode }, QCType.LJ, displayConfig);
                List<string> displayQCParams = QCOperateService.Instance.GetSequenceQCDisplayParams(qcParams);

                // Each entry bundles the batch, its quality info and the ordered display parameter
                // names used by the status calculation.
                paramsSequence.Add(new QCFileControlStatusCalculateParams(qcBatch, qcInfo, displayQCParams));
            }

            return paramsSequence;
        }

        /// <summary>
        /// 触发了通信状态改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSyncQCInstrumentControlStatus(object sender, EventArgs e)
        {
            try
            {
                // Only an IAnalyzer sender is handled; the event args are not read.
                IAnalyzer analyzer = sender as IAnalyzer;
                if (null == analyzer)
                {
                    return;
                }

                // Collects this analyzer's non-empty IVD serial numbers and pushes their already
                // cached statuses; nothing is recalculated here.
                List<string> instrumentSerialNos = analyzer.IVDs.Select(ivd =>
                {
                    return ivd.SerialNo;
                }).Where(s =>
                {
                    return !string.IsNullOrEmpty(s);
                }).ToList();

                BeginSynchronizeQCControlStatus(false, instrumentSerialNos);
            }
            finally
            {
                GenericLogger.RecordInfo("AutoQCApp.OnAnalyzerNetStateChanged: finished! sender is {0}, e is {1}", sender, e);
            }
        }
        /// <summary>
        /// Single instance, built when the class is first used.
        /// </summary>
        private static AutoQCApp instance = new AutoQCApp();
    }
}
