/*
 * Manages the set of active analyzers and their rack and tube orders. Analyzers are read from
 * AnalyzerActivateService, rebuilt and persisted through the analyzer repository, and rack or tube
 * orders on a single analyzer are edited by identifier. The active analyzer list held by
 * AnalyzerActivateService is the shared state: most order methods look an analyzer up there,
 * change it in memory and then call the repository's Update so the change is saved.
 * AnalyzerSummaryModel.Instance is refreshed at construction and after each SetAnalyzers, and
 * clients compare its Version through PollAnalyzerSummary. Analyzer and rack-order changes are
 * written to the user log. After analyzers are saved, data directories that are no longer
 * referenced are moved aside and deleted on a background worker.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.ServiceModel;
using System.Threading.Tasks;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Logger;
using Quavito.Hematology.UserLogService;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// AnallyzerManagerApp的实现类
    /// </summary>.
    internal class AnalyzerManagerApp : ServiceProviderBase, IAnalyzerManagerApp
    {
        /// <summary>
        /// Name used to fetch the background worker from CasualWorkersService in
        /// DeleteSurplusHemaDir. If no worker is registered under this name, the deferred deletion
        /// is not queued and only a trace line is written.
        /// </summary>
        private string backWorkerName = "DeleteHemaSurplusDirWorker";
        /// <summary>
        /// Milliseconds the background deletion waits before its single second attempt at
        /// DeleteDir.
        /// </summary>
        private int sleepTime = 1000;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzerManagerApp"/> class.
        /// </summary>
        /// <param name="srcContext">the original context.</param> 
        public AnalyzerManagerApp(ClientServiceProviderContextBase srcContext)
            : base(srcContext)
        {
            // Seeds the shared summary model from the current active analyzers, so
            // PollAnalyzerSummary and GetAnalyzerSummaryModel have data before any SetAnalyzers
            // call.
            UpdateAnalyzerSummaryModel(GetCustomizableAnalyzers());
        } 

        /// <summary>
        /// 得到配置的细胞分类通信参数
        /// </summary>
        /// <returns></returns>
        public CellaVisionCommunicationSpecification GetCellaVisionCommunicationConfig()
        {
            // The selector returns the stored Details, or null when no config object is available,
            // so callers must handle a null result.
            return ApplicationsHelper.GetConfig<CellaVisionCommunicationConfig, CellaVisionCommunicationSpecification>(
                cfg => cfg == null ? null : cfg.Details);
        }

        /// <summary>
        /// 设置细胞分类通信参数
        /// </summary>
        /// <param name="spec">待配置的CellaVisionCommunicationSpecification信息</param>
        /// <returns>结果(true:成功 False：失败)</returns>
        public bool SetCellaVisionCommunicationConfig(CellaVisionCommunicationSpecification spec)
        {
            // 获取通信信息，用于记录操作日志
            var context = this.Context;
            // Operator string and access level are captured here from the call context and closed
            // over by the logging callback below. The saved change is attributed to whoever made
            // this call.
            var operater = LogHelper.GetOperatorStr(context);
            var level = LogHelper.GetAccessLevel(context);

            // SetConfig receives the spec, a validity check, a setter that stores the spec into
            // the config's Details, and a callback that passes two config values together with the
            // captured operator and level to the log recorder.
            return ApplicationsHelper.SetConfig<CellaVisionCommunicationConfig, CellaVisionCommunicationSpecification>(
                     spec,
                     ApplicationsHelper.CheckConfigDtoValid<CellaVisionCommunicationConfig, CellaVisionCommunicationSpecification>,
                     (c, s) => c.Details = s,
                     (co, cn) => ApplicationsHelper.RecordCellaVisionCommunicationConfigLog(
                                            operater, level, co, cn));
        }
        
        /// <summary>
        /// 得到默认协议信息
        /// </summary>
        /// <returns></returns>
        public string GetsDefaultAnalyzerProtocol()
        {
            // A fixed protocol name is returned; it is not read from configuration.
            return "BC6800HL7V6";
        }

        /// <summary>
        /// Get customizale analyzers.
        /// </summary>
        /// <returns>customizale analyzers.</returns>
        public List<AnalyzerInfo> GetCustomizableAnalyzers()
        {
            // GetAnalyzers builds a new list on each call, so RemoveAll below changes only this
            // copy and not the active analyzers.
            var list = GetAnalyzers();
            list = list == null ? new List<AnalyzerInfo>() : list;
            // Keeps only analyzers whose channel reports ShowInFlowLineManagement as true. For
            // example, three analyzers of which one has a channel that is not shown leaves two
            // entries.
            list.RemoveAll(p => 
              !p.Channel.ShowInFlowLineManagement()
            );
            return list;
        }

        /// <summary>
        /// Get analyzers.
        /// </summary>
        /// <returns>analyzers information.</returns> 
        public List<AnalyzerInfo> GetAnalyzers()
        {
            List<AnalyzerInfo> infos = new List<AnalyzerInfo>();
            // Shared list owned by AnalyzerActivateService; SetAnalyzers replaces it through
            // RenewAnalyzers.
            List<IAnalyzer> analyzers = AnalyzerActivateService.Instance.Analyzers; 
            // A null active list yields an empty result plus a trace line rather than an
            // exception.
            if (null == analyzers)
            {
                GenericLogger<TraceLogger>.RecordInfo("AnalyzerManagerApp.GetAnalyzers:get analyzers fail.");
                return infos;
            }
            foreach (var p in analyzers)
            {
                // One AnalyzerInfo is produced per active analyzer, in the same order as the
                // active list.
                infos.Add(p.GetAnalyzerInfo());
            }

            // In exhibit mode the returned infos report every control device and IVD as online
            // with a matching version, whatever their real state.
            if (ServerMode.Instance.IsExhibitMode)
            {
                foreach (var info in infos)
                {
                    if (info.ControlDevice != null)
                    {
                        info.ControlDevice.NetState = NetState.OnLine;
                        info.ControlDevice.VersionStatus = VersionStatus.Equal;
                    }
                    // IVDs is iterated without a null check, so in exhibit mode each info must
                    // carry a non-null IVDs collection.
                    foreach (var ivdInfo in info.IVDs)
                    {
                        ivdInfo.NetState = NetState.OnLine; 
                        ivdInfo.VersionStatus = VersionStatus.Equal; 
                    } 
                } 
            }

            return infos;
        }

        /// <summary>
        /// Set analyzers.
        /// </summary>
        /// <param name="infos">analyzers.</param> /// 
        public bool SetAnalyzers(List<AnalyzerInfo> infos, bool isActivelyChanged)
        {
            // Exhibit mode rejects every change with false. This check comes before the null
            // check, so a null list does not throw in that mode.
            if (ServerMode.Instance.IsExhibitMode)
            {
                return false;
            }
            if (null == infos)
            {
                throw new ArgumentNullException("infos");
            }
            // These counters feed only the trace line in the finally block; none of them affects
            // the return value.
            int updateAnalyzerInfoFailCount = 0;
            int addCount = 0;
            IAnalyzerRepository reps = null; 
            int deleteFailCount = 0;
            int updateFailCount = 0;
            int addFailCount = 0;
            try
            {
                // Keeps a reference to the old analyzer list before the active set is replaced. It
                // is used both for matching incoming infos and for computing the delete, update
                // and add sets.
                List<IAnalyzer> curAnalyzers = AnalyzerActivateService.Instance.Analyzers;
                // Empties the active set while the rebuild is in progress. The finally block
                // notifies a reset on every exit, including an exception thrown after this point.
                AnalyzerActivateService.Instance.RenewAnalyzers(new IAnalyzer[0]);

                List<IAnalyzer> newAnalyzers = new List<IAnalyzer>();
                // The three correction steps adjust the infos in place before any matching
                // happens, so both updated and newly created analyzers see the corrected
                // instrument types.
                CorrectIvdInfo(curAnalyzers, infos);
                AnalyzerActivateService.Instance.ReviseAnalyzerInfo(infos);
                FitBloodRoutineInstrumentType(infos);
                foreach (var p in infos)
                {
                    // Existing analyzers are matched by Identifier, updated in place and reused;
                    // unmatched infos get a new analyzer from the factory. Example: current {A, B}
                    // and infos {B, C} reuses and updates B, creates C, and ends with addCount 1.
                    var curAna = curAnalyzers.FirstOrDefault(a => a.Identifier == p.Identifier);
                    if (null != curAna)
                    {
                        var isUpdateAnaInfoSuccessFlag= curAna.UpdateAnalyzerInfo(p);
                        updateAnalyzerInfoFailCount += isUpdateAnaInfoSuccessFlag ? 0 : 1;
                    }
                    addCount += curAna == null ? 1 : 0;
                    var target = curAna != null ? curAna : AnalyzerFactory.Instance.Create(p);
                    newAnalyzers.Add(target);
                }

                // The rebuilt list, in the order of the incoming infos, becomes the active set.
                AnalyzerActivateService.Instance.RenewAnalyzers(newAnalyzers);

                reps = (IAnalyzerRepository)RepositoryFactory.GetRepository(typeof(IAnalyzer));
                // Matched analyzers are the same instances in both lists. With the example above,
                // A lands in deleteAnaList, B in updateAnaList and C in addAnaList.
                var deleteAnaList = curAnalyzers.Except(newAnalyzers).ToList();
                var updateAnaList = curAnalyzers.Intersect(newAnalyzers).ToList();
                var addAnaList = newAnalyzers.Except(curAnalyzers).ToList();
                foreach (var p in deleteAnaList)
                {
                    // For each removed analyzer, updates the version-mismatch record keyed by the
                    // serial number of its first IVD, passing an empty string and true.
                    ProtocolVersionDismatchRecord.Instance.UpdateAnalyzerState(p.IVDs[0].SerialNo, string.Empty, true);
                }

                // Updates are persisted in ascending Order.
                updateAnaList.Sort((m1,m2)=>m1.Order.CompareTo(m2.Order));

                // With no repository nothing is persisted and every failure count stays at 0.
                // Individual Delete, Update or Add failures are only counted, and the method still
                // returns true.
                var deleteResps = (reps != null ? deleteAnaList.Select(a => reps.Delete(a)).ToList() : new List<bool>());
                deleteFailCount = deleteResps.Count(r => !r); 
                var updateResps = (reps != null ? updateAnaList.Select(a => reps.Update(a)).ToList() : new List<bool>());
                updateFailCount = updateResps.Count(r => !r); 
                var addResps = (reps != null ? addAnaList.Select(a => reps.Add(a)).ToList() : new List<bool>());
                addFailCount = addResps.Count(r => !r); 

                var act = isActivelyChanged;
                // The change is written to the user log only when the caller marked it as actively
                // changed.
                CodeSnippets.ExecuteIf(act, () => RecordAnalyzer(infos));
                // The summary is rebuilt from the renewed active set, filtered to analyzers whose
                // channels are shown in flow-line management.
                UpdateAnalyzerSummaryModel(GetCustomizableAnalyzers());
                 
                // Directory cleanup runs only after the new analyzers are active and saved, so the
                // kept directory names come from the saved infos.
                DeleteSurplusHemaDir(infos);

                return true;
            } 
            finally
            {
                // Runs on success and on exceptions alike, so listeners are told to reset analyzer
                // status even if the rebuild was interrupted.
                AnalyzerActivateService.Instance.NotifyResetAnalyzersStatus();
                GenericLogger<TraceLogger>.RecordInfo("AnalyzerManageApp.SetAnalyzers:finished, infos is {0}, updateAnalyzerInfoFailCount is {1}, addCount is {2}, reps is {3}, deleteFailCount is {4}, updateFailCount is {5}, addFailCount is {6}.",
                    infos, updateAnalyzerInfoFailCount,addCount, reps, deleteFailCount, updateFailCount, addFailCount);
            }
        }

        /// <summary>
        /// 获取机器 Tcp netstat -an
        /// </summary>
        /// <returns>占用端口列表</returns>
        public List<int> GetServerOccupiedTCPPort()
        {
            var list = new List<int>();
            try
            {
                // Combines the ports of active listeners with the local ports of active
                // connections. Duplicates are kept: a listener on 8080 with two accepted
                // connections yields 8080 three times.
                var properties = IPGlobalProperties.GetIPGlobalProperties();
                var listener = properties.GetActiveTcpListeners(); // 监听 
                list = listener.Select(p => p.Port).ToList();

                var connections = properties.GetActiveTcpConnections(); // 已连接
                list.AddRange(connections.Select(p => p.LocalEndPoint.Port).ToList());
            }
            catch (Exception ex)
            {
                // A non-critical exception is logged and an empty list is returned, not a partial
                // one; critical exceptions are rethrown.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return new List<int>();
            }

            return list;
        }
         
        /// <summary>
        /// 得到血细胞通信Cellavision的默认端口
        /// </summary>
        /// <returns>端口号</returns>
        public int GetCellaVisionCommucationDefaultPort()
        {
            // A fixed default port is returned; it is not read from configuration.
            return 7001;
        }

        /// <summary>
        /// Search analyzers.
        /// </summary>
        /// <returns>analyzers information.</returns>
        public List<AnalyzerInfo> SearchAnalyzers()
        {
            IPDetectNativeMethods.NodeIvdInfo[] reexams = null;
            IPDetectNativeMethods.NodeIvdInfo[] nodes = null;
            var list = new List<AnalyzerInfo>(); 

            // The two detections run in parallel and write their results into the captured locals.
            // Those locals are read only after WaitAll, which rethrows any task failure wrapped in
            // an AggregateException.
            var reexamsTask = Task.Factory.StartNew(() =>
                                             {
                                                 reexams = IPDetectNativeMethods.DetectIvdIPInfo(60003, 5000, 0);  
                                             }); 
            var nodesTask = Task.Factory.StartNew(() =>
                                            {  
                                                 nodes = IPDetectNativeMethods.DetectIvdIPInfo(60001, 10000, 0); 
                                            }); 

            Task.WaitAll(reexamsTask, nodesTask);
            // ArrangeIvdInfo combines both detection results and fills list through the ref
            // parameter.
            AnalyzerActivateService.Instance.ArrangeIvdInfo(reexams, nodes, ref list);
            GenericLogger<TraceLogger>.RecordInfo("AnalyzerManagerApp.SearchAnalyzers: list.Count = {0}", list.Count);
            return list;
        }

        /// <summary>
        /// Detect and authorize.
        /// </summary>
        /// <returns>the result whether the license is valid.</returns>
        public bool DetectAndAuthorize() 
        {
            // A valid license returns true at once. Otherwise authorization is attempted only when
            // the service reports that it can authorize.
            if (Licence.Instance.IsValid) 
            {
                return true;  
            }  
            if (AuthorizeService.Instance.DetectCanAuthorize()) 
            {
                Licence.Instance.Authorize();    
                return true;
            } 

            return false;
        }

        /// <summary>
        /// Get rack orders.
        /// </summary>
        /// <param name="analyzerID">the target analyzer identifier.</param>
        /// <returns>the list of rackorder.</returns> 
        public List<RackOrder> GetRackOrders(string analyzerID)
        {
            var analyzer = QueryAnalyzer(analyzerID);
            if (null == analyzer)
            {
                return null;
            }

            // Manual racks are excluded from the returned list. An unknown analyzer identifier
            // returns null, not an empty list.
            return analyzer.RackOrders.Where(p => p.RackType != RackType.Manual).ToList();
        }

        /// <summary>
        /// Update rack orders.
        /// </summary>
        /// <param name="analyzerID"> the target analyzer identifier.</param>
        /// <param name="list"> the list of rackorder.</param>
        /// <returns>the result whether update.</returns> 
        public bool UpdateRackOrders(string analyzerID, List<RackOrder> list)
        {
            // isSuccess is set only just before the successful return. The finally block therefore
            // logs every failure path, including early returns and exceptions, with the flags
            // reached so far.
            bool isSuccess = false; 
            IAnalyzer analyzer = null;
            bool updateRackOrdersFlag = false;
            bool respUpdateFlag = false;
            try
            {
                // The repository is fetched and cast before the lookup; a repository of another
                // type throws InvalidCastException here.
                IAnalyzerRepository reps =
                    (IAnalyzerRepository)RepositoryFactory.GetRepository(typeof(IAnalyzer));
                analyzer = QueryAnalyzer(analyzerID);
                if (null == analyzer)
                {
                    return false;
                }

                // Captures the default-type rack orders before the update, for the before/after
                // user log entry.
                var curItems = analyzer.RackOrders.FindAll(p => p.RackType == RackType.Default);

                // This is the in-memory change. A false result stops the method before anything is
                // persisted. If the later repository Update fails, the analyzer object already
                // holds the new orders.
                updateRackOrdersFlag = analyzer.UpdateRackOrders(list);
                if (!updateRackOrdersFlag)
                {
                    return false;
                }
                
                respUpdateFlag = reps.Update(analyzer);
                if (!respUpdateFlag)
                {
                    return false;
                } 

                // The modification is logged only after it has been persisted.
                RecordRackOrderModify(analyzer.Name, curItems, list);

                isSuccess = true;
                return isSuccess;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("AnalyzerManagerApp.UpdateRackOrders:fail, isSuccess is {0}, analyzer is {1}, updateRackOrders is {2}, respUpdate is {3}. ",
                                     isSuccess, analyzer, updateRackOrdersFlag, respUpdateFlag);
                }
            }
        }

        /// <summary>
        /// Get tube orders.
        /// </summary>
        /// <param name="analyzerID">the target analyzer identifier.</param>
        /// <returns>the list of the tuborder.</returns>
        public List<TubeOrderData> GetTubeOrders(string analyzerID)
        {
            var analyzer = QueryAnalyzer(analyzerID);
            if (null == analyzer)
            {
                return null;
            }
            // Window start is the current work day's StartTime moved back by
            // (DaysToDisplayWorklist - 1) days; the end is the current EndTime, exclusive. With 3
            // days and a work day starting 08:00 on day D, orders from 08:00 on D-2 onward are
            // shown. With 1 day, only the current work day is shown.
            var config = ConfigProvider.ReadConfig<WorklistConfig>();
            var timeDay = WorkDayHelper.ComputeWorkDay();
            var list = analyzer.TubeOrders
                .Where(p => p.CreateTime >= timeDay.StartTime.AddDays(-config.DaysToDisplayWorklist + 1) && p.CreateTime < timeDay.EndTime)
                .Select(p => p.ToTubeOrderData()).ToList(); 
            return list;
        }

        /// <summary>
        /// Add tube order.
        /// </summary>
        /// <param name="analyzerID"> the target analyzer identifier.</param>
        /// <param name="order"> the <paramref name="order"/> will be added.</param>
        /// <returns>the added <paramref name="order"/>.</returns>
        public TubeOrderData AddTubeOrder(string analyzerID, TubeOrderData order)
        {
            bool isSuccess = false;
            IAnalyzer analyzer = null;
            ITubeOrder tb = null;
            bool updateFlag = false;
            try
            {
                IAnalyzerRepository reps = (IAnalyzerRepository)RepositoryFactory.GetRepository(typeof(IAnalyzer));
                analyzer = QueryAnalyzer(analyzerID);
                if (null == analyzer)
                {
                    return null;
                }

                // A null result means the analyzer rejected the order; nothing is persisted in
                // that case.
                tb = analyzer.AddTubeOrder(order);
                if (null == tb)
                {
                    return null;
                }

                updateFlag = reps.Update(analyzer);
                if (!updateFlag)
                {
                    return null;
                } 
                isSuccess = true;  
                // Returns the order as held by the analyzer after the save, converted back to data
                // form, not the caller's input object.
                return tb.ToTubeOrderData();
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("AnalyzerManagerApp.AddTubeOrder:fail, isSuccess is {0}, analyzer is {1}, updateRackOrders is {2}, respUpdate is {3}.",
                        isSuccess, analyzer, (null != tb), updateFlag);
                }
            } 
        }

        /// <summary>
        /// Add tube orders.
        /// </summary>
        /// <param name="analyzerID"> the target analyzer identifier.</param>
        /// <param name="orders">the <paramref name="orders"/> will be added. </param>   
        /// <returns>  the add result, true : add success, false : add fail.</returns>
        public bool AddTubeOrders(string analyzerID, TubeOrderData[] orders)
        {
            bool isSuccess = false;
            IAnalyzer analyzer = null;
            // updateFlag starts true and is cleared when any order is rejected. A rejection does
            // not stop the loop or the save, so the return value depends only on the repository
            // Update; updateFlag appears only in the failure log.
            bool updateFlag = true;
            bool respUpdateFlag = false;
            try
            {
                IAnalyzerRepository reps = (IAnalyzerRepository)RepositoryFactory.GetRepository(typeof(IAnalyzer));
                analyzer = QueryAnalyzer(analyzerID);
                if (null == analyzer)
                {
                    return false;
                }

                // orders is enumerated without a null check, so a null array throws here, and the
                // finally block logs the failure.
                foreach (var p in orders)
                {
                    if (null == analyzer.AddTubeOrder(p))
                    {
                        updateFlag = false;
                    }
                }

                respUpdateFlag = reps.Update(analyzer);
                if (!respUpdateFlag)
                {
                    return false;
                }

                isSuccess = true;
                return isSuccess;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("AnalyzerManagerApp.AddTubeOrders:fail, isSuccess is {0}, analyzer is {1}, updateRackOrders is {2}, respUpdate is {3}.",
                        isSuccess, analyzer, updateFlag, respUpdateFlag);
                }
            } 
        }

        /// <summary>
        /// Update tube order.
        /// </summary>
        /// <param name="analyzerID">the target analyzer identifier.</param>
        /// <param name="order">the <paramref name="order"/> will be added.</param>
        /// <returns>added <paramref name="order"/>.</returns>
        public TubeOrderData UpdateTubeOrder(string analyzerID, TubeOrderData order)
        {
            bool isSuccess = false;
            IAnalyzer analyzer = null;
            bool updateFlag = false;
            bool respUpdateFlag = false;
            try
            {
                IAnalyzerRepository reps = (IAnalyzerRepository)RepositoryFactory.GetRepository(typeof(IAnalyzer));
                analyzer = QueryAnalyzer(analyzerID);
                if (null == analyzer)
                {
                    return null;
                }

                // The analyzer applies the update in memory; on success the caller's own order
                // object is returned.
                updateFlag = analyzer.UpdateTubeOrder(order);
                if (!updateFlag)
                {
                    return null;
                }

                respUpdateFlag = reps.Update(analyzer);
                if (!respUpdateFlag)
                {
                    return null;
                }

                isSuccess = true;
                return order;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("AnalyzerManagerApp.UpdateTubeOrder:fail, isSuccess is {0}, analyzer is {1}, updateRackOrders is {2}, respUpdate is {3}.",
                        isSuccess, analyzer, updateFlag, respUpdateFlag);
                }
            } 
        }

        /// <summary>
        /// Redo tubeorder.
        /// </summary>
        /// <param name="analyzerID">the target analyzer identifier.</param>
        /// <param name="order">the <paramref name="order"/> will be redo.</param>
        /// <returns> the redo <paramref name="order"/>.</returns>
        public TubeOrderData RedoTubeOrder(string analyzerID, TubeOrderData order)
        {
            bool isSuccess = false;
            IAnalyzer analyzer = null;
            bool redoFlag = false;
            bool respUpdateFlag = false;
            try
            {
                IAnalyzerRepository reps = (IAnalyzerRepository)RepositoryFactory.GetRepository(typeof(IAnalyzer));
                analyzer = QueryAnalyzer(analyzerID);
                if (null == analyzer)
                {
                    return null;
                }

                // Unlike UpdateTubeOrder, this calls the analyzer's UpdateTubeOrderIncludeState.
                // The rest of the flow, persisting and returning the input order, is the same.
                redoFlag = analyzer.UpdateTubeOrderIncludeState(order);
                if (!redoFlag)
                {
                    return null;
                }

                respUpdateFlag = reps.Update(analyzer);
                if (!respUpdateFlag)
                {
                    return null;
                }

                isSuccess = true;
                return order;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("AnalyzerManagerApp.RedoTubeOrder:fail, isSuccess is {0}, analyzer is {1}, redoFlag is {2}, respUpdateFlag is {3}.",
                        isSuccess, analyzer, redoFlag, respUpdateFlag);
                }
            }  
        }

        /// <summary>
        /// auto create sampleIDs.
        /// </summary>
        /// <param name="startSampleId">start sampleID</param>
        /// <param name="sampleCount">sample Count</param>
        /// <returns>sampleIDs</returns>
        public string[] AutoCreateTubeOrdersSmpleIDs(string startSampleId, int sampleCount)
        {
            // Sample ID generation is delegated entirely to AnalyzeService.
            return AnalyzeService.Instance.AutoCreateTubeOrdersSmpleIDs(startSampleId, sampleCount); 
        }

        /// <summary>
        /// auto create tubePositions.
        /// </summary>
        /// <param name="rackNo">start rackNo</param>
        /// <param name="tubeNo">start tubeNo</param>
        /// <param name="sampleCount">sample count</param>
        /// <returns></returns>
        public TubePosition[] AutoCreateTubeOrdersTubePos(int? rackNo, int? tubeNo, int sampleCount)
        {
            // Tube position generation is delegated entirely to AnalyzeService; a null rack or
            // tube number is passed through unchanged.
            return AnalyzeService.Instance.AutoCreateTubeOrdersTubePos(rackNo, tubeNo, sampleCount);
        }

        /// <summary>
        /// Delete tubeorder.
        /// </summary>
        /// <param name="analyzerID">the target analyzer identifier.</param>
        /// <param name="ids"> the list of the tuborder identifier.</param>
        /// <returns> the delete result, true : delete success, false : delete fail.</returns>
        public bool DeleteTubeOrder(string analyzerID, List<string> ids)
        {
            bool isSuccess = false;
            IAnalyzer analyzer = null;
            bool respUpdateFlag = false;  
            try
            {
                // A null or empty id list skips the lookup and the save and returns false, which
                // the finally block logs as a failure.
                if (null != ids && ids.Count > 0)
                {
                    IAnalyzerRepository reps = (IAnalyzerRepository)RepositoryFactory.GetRepository(typeof(IAnalyzer));
                    analyzer = QueryAnalyzer(analyzerID);
                    if (null == analyzer)
                    {
                        return false;
                    }

                    foreach (var p in ids)
                    {
                        // The result of each individual delete is not checked; the analyzer is
                        // persisted once after all deletions.
                        analyzer.DeleteTubeOrder(p);
                    }
                    
                    respUpdateFlag = reps.Update(analyzer);
                    if (!respUpdateFlag)
                    {
                        return false;
                    }
                    isSuccess = true;
                }

                return isSuccess;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("AnalyzerManagerApp.DeleteTubeOrder:fail, isSuccess is {0}, analyzer is {1}, respUpdate is {2}.",
                        isSuccess, analyzer, respUpdateFlag);
                }
            } 
        }

        /// <summary>
        /// Get support rbc rb modes.
        /// </summary>
        /// <param name="analyzerID">the target analyzer identifier.</param> 
        public List<string> GetSupportRBModes(string analyzerID)
        {
            var analyzers = new List<IAnalyzer>(); 
            // An unknown identifier leaves the list empty, and InstrumentService decides what an
            // empty list yields.
            var analyzer = AnalyzerActivateService.Instance.GetAnalyzerByAnalyzerIdentifier(analyzerID);
            if (null != analyzer)
            {
                analyzers.Add(analyzer); 
            }
            // Only the blood-routine mode group is queried.
            return InstrumentService.Instance.GetSupportModes(analyzers, new List<AnalyzeModeGroup>(){ AnalyzeModeGroup.BloodRoutine });
        }

        /// <summary>
        /// 获取支持的模式集合
        /// </summary>
        /// <param name="instrumentType">仪器分类</param>
        /// <returns>返回组合的模式集合</returns>
        public List<string> GetSupportModes(InstrumentType instrumentType)
        {
            // null is passed as the second argument to InstrumentService.GetSupportModes.
            return InstrumentService.Instance.GetSupportModes(instrumentType, null);
        }

        /// <summary>
        /// 获取自定义标本分析页面的模式集合
        /// </summary>
        /// <param name="analyzerIds">仪器Id集合</param> 
        public List<string> GetCustomSampleTabAnalyzeModeCollection(List<string> analyzerIds)
        {
            // A null id list yields an empty list; an empty id list also ends with an empty list.
            if (null == analyzerIds)
            {
                return new List<string>();
            }
            List<string> analyzeMode = new List<string>();
            analyzerIds.ForEach(a =>
                {
                    // Each id is resolved separately. An unknown id passes a null analyzer on to
                    // InstrumentService.
                    var analyzer = AnalyzerActivateService.Instance.GetAnalyzerByAnalyzerIdentifier(a); 
                    analyzeMode.AddRange(InstrumentService.Instance.GetCustomSampleTabAnalyzeModes(analyzer)); 
                }); 
            // Mode names that several analyzers share appear only once.
            return analyzeMode.Distinct().ToList();
        }

        /// <summary>
        /// Poll the analyzers summary.
        /// </summary>
        /// <param name="version">the targe version of the analyzersummary.</param>
        /// <returns>whether current analyzers summary is newer than param version.</returns> 
        public bool PollAnalyzerSummary(string version)
        {
            // Any difference, including a null version from the client, reports the summary as
            // newer; the client then fetches it with GetAnalyzerSummaryModel.
            return version != AnalyzerSummaryModel.Instance.Version;
        }

        /// <summary>
        /// Get the analyzery summary.
        /// </summary>
        /// <returns>the analyzer summary.</returns>
        public AnalyzerSummaryModel GetAnalyzerSummaryModel()
        {  
            // Returns the shared singleton itself; SetAnalyzers and the constructor replace its
            // list.
            return AnalyzerSummaryModel.Instance;
        }

        /// <summary>
        /// 得到未知仪器sn
        /// </summary>
        /// <returns>混合模式的node节点</returns>
        public IList<string> PollUnknownIvds()
        {
            // Collects unknown IVD serial numbers from every active analyzer, with duplicates
            // removed. A null active list yields an empty list.
            var analyzers = AnalyzerActivateService.Instance.Analyzers;
            List<string> list = new List<string>();
            if (analyzers != null)
            {
                foreach (var analyzer in analyzers)
                {
                    list.AddRange(analyzer.QueryUnknownIvds());
                }
            }
            return list.Distinct().ToList();
        }

        /// <summary>
        /// 得到仪器列表，通过serial别称
        /// </summary>
        /// <param name="alias">列表别称</param>
        /// <returns>对应列表</returns>
        public IList<InstrumentType> GetInstrumentTypesBySerialAlias(InstrumentSerialAlias alias)
        {
            // Returns the instrument list of the serial registered for the alias.
            return InstrumentSerials.GetSerial(alias).Instruments;
        }
         
        /// <summary>
        /// 该仪器是否是血流变QC通道
        /// </summary>
        /// <param name="instrumentType">仪器类型</param>
        /// <returns>是否是</returns>
        public bool IsMulInstrumentQCChannel(InstrumentType instrumentType)
        {
            // Delegates to the instrument type's own QC-classification check.
            return instrumentType.IsSupportQCClassify();
        }

        /// <summary>
        /// 得到数据通道的默认端口
        /// </summary>
        /// <returns>端口号</returns>
        public int GetDataChannelDefautPort()
        {
            // The default data-channel port is obtained from the native detection helper.
            return IPDetectNativeMethods.GetDefautChannelPort(60001);
        }

        /// <summary>
        /// 判断该仪器的样本号是否支持自动生成
        /// </summary>
        /// <param name="analyzerID">仪器ＳＩＤ</param>
        /// <returns>是否支持只能生成样本</returns>
        public bool IsSupportSuggestedSampleNo(string analyzerID)
        {
            // An unknown analyzer reports false.
            var analyzer = AnalyzerActivateService.Instance.GetAnalyzerByAnalyzerIdentifier(analyzerID);
            if (analyzer == null)
            {
                return false;
            }
            return analyzer.IsSupportSuggestSampleNo;
        }
        
        /// <summary>
        /// 通过仪器二代表获取流水线的名称
        /// </summary>
        /// <param name="analyzerID">仪器ID</param>
        /// <returns>流水线名称字符串</returns>
        public string GetFlowLineNameByAnalyzerID(string analyzerID)
        {
            var analyzer = AnalyzerActivateService.Instance.GetAnalyzerByAnalyzerIdentifier(analyzerID);
            // Returns an empty string when the analyzer, its control device, or its IVDs are
            // missing.
            if (analyzer == null || analyzer.ControlDevice == null)
            {
                return string.Empty;
            }
            if (analyzer.IVDs == null || analyzer.IVDs.Count == 0)
            {
                return string.Empty;
            }

            // The two checks are evaluated in order, and the first match selects the resource. If
            // neither matches, the last resource is returned, including for control device types
            // other than the one tested here.
            bool isBC75 = analyzer.ControlDevice.ControlDeviceType == ControlDeviceType.Cal8000 &&
                 analyzer.IVDs.Exists(p => InstrumentSerials.BC75Serial.HasInstrument(p.InstrumentType));

            bool isBC6800 = analyzer.ControlDevice.ControlDeviceType == ControlDeviceType.Cal8000 &&
                 analyzer.IVDs.Exists(p =>
                 p.InstrumentType == InstrumentType.InternalBC6800 ||
                 p.InstrumentType == InstrumentType.None ||
                 p.InstrumentType == InstrumentType.None ||
                 p.InstrumentType == InstrumentType.None);

            if (isBC75)
            {
                return ResManager.GetStrOrId("IDS_SET_DEFAULT_NAME_CAL7000_V");
            }
            else if (isBC6800)
            {
                return ResManager.GetStrOrId("IDS_SET_DEFAULT_NAME_CAL8000");
            }
            else
            {
                return ResManager.GetStrOrId("IDS_SET_DEFAULT_NAME_CAL6000");
            }
        }

        /// <summary>
        /// 通过仪器类型获取物种类型
        /// </summary>
        /// <param name="instrumentType">仪器类型</param>
        /// <returns>中国语言的话只返回人（值为0）的物种类型</returns>
        public Dictionary<string, int> GetAnimalSpeciesByInstrumentType(InstrumentType instrumentType)
        { 
            InstrumentMapAnimalConfig instrumentMapAnimalConfig = null;
            try 
            {
                // Any exception while reading the config falls back to a default-constructed
                // config. The indexer result for the instrument type is returned as is.
                instrumentMapAnimalConfig = ConfigProvider.ReadConfig<InstrumentMapAnimalConfig>();
            }
            catch
            {
                instrumentMapAnimalConfig = new InstrumentMapAnimalConfig();
            }
            var animalSpecies = instrumentMapAnimalConfig[instrumentType];
            return animalSpecies;
        }

        /// <summary>
        /// 得到版本不匹配记录
        /// </summary>
        /// <returns>版本不匹配记录</returns>
        public ProtocolVersionDismatchRecord GetVersionDismatchInfo()
        {
            return ProtocolVersionDismatchRecord.Instance;
        }
        /// <summary>
        /// 将血常规配置在仪器管理界面时，仪器类型王传的问题，要自动匹配成相应的类型 
        /// </summary>
        /// <param name="infos">待保存info</param>
        private void FitBloodRoutineInstrumentType(List<AnalyzerInfo> infos)
        {
            // Elapsed time is logged in the finally block, whether or not an exception occurred.
            var sw = new Stopwatch();
            try
            {
                sw.Start(); 
                foreach (var info in infos)
                {
                    if (info.IVDs != null && info.IVDs.Count > 0)
                    {
                        foreach (var ivdInfo in info.IVDs)
                        {
                            // Only IVDs whose type is None are examined. Each is looked up for
                            // blood-routine QC set summaries by serial number, and only those with
                            // at least one summary reach the language-dependent assignment and its
                            // trace line.
                            if (InstrumentType.None == ivdInfo.InstrumentType)
                            {
                                var qCSetSummaries = LJQCBatchesQuerier.Instance.QuerySetSummaries(ivdInfo.SerialNo, InstrumentQCChannelType.BloodRoutine);
                                if (qCSetSummaries != null && qCSetSummaries.Count != 0)
                                {
                                    var envir = ConfigProvider.ReadConfig<EnvironmentConfig>();
                                    ivdInfo.InstrumentType = null != envir && envir.CurrLanguage == MRLanguageType.English ? InstrumentType.None : InstrumentType.None;
                                    GenericLogger<TraceLogger>.RecordInfo("AnalyzerManageApp.FitBloodRoutineInstrumentType:finished, serialNo is {0}, envir.CurrLanguage is {1}, fit to ivdInfo.InstrumentType is {2}.", 
                                        ivdInfo.SerialNo, envir.CurrLanguage, ivdInfo.InstrumentType);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                sw.Stop();
                GenericLogger<TraceLogger>.RecordInfo("AnalyzerManageApp.FitBloodRoutineInstrumentType:finished, total cost {0} ms.", sw.ElapsedMilliseconds);
            }
        }

        /// <summary>
        /// Query analyzer.
        /// </summary>
        /// <param name="analyzerID">analyzer identifer.</param>
        /// <returns>the specific analyzer.</returns> 
        private IAnalyzer QueryAnalyzer(string analyzerID)
        {
            // Returns the first active analyzer with the given identifier, or null when there is
            // none. The active list itself must not be null.
            return AnalyzerActivateService.Instance.Analyzers.FirstOrDefault(p => p.Identifier == analyzerID);
        }

        /// <summary> 
        /// 修正ivd信息
        /// </summary>
        /// <param name="realAnalyzer">数据库中负责仪器的值</param>
        /// <param name="saveInfos">待保存的实体界面产生的值</param>
        private void CorrectIvdInfo(List<IAnalyzer> realAnalyzer, List<AnalyzerInfo> saveInfos)
        {
            // inputInvalid is set only when either list is null and is written out by the finally
            // block.
            bool inputInvalid = false;
            List<IIVD> curIvds = new List<IIVD>(); 
            try
            {
                if (null == realAnalyzer || null == saveInfos )
                {
                    inputInvalid = true;
                    return;
                }

                // All IVDs of the current analyzers are pooled, so a match can come from any
                // analyzer, not only the one with the same identifier.
                foreach (var p in realAnalyzer)
                {
                    if (p.IVDs != null && p.IVDs.Count > 0)
                    {
                        curIvds.AddRange(p.IVDs);
                    }
                }

                foreach (var info in saveInfos)
                {
                    if (info.IVDs != null && info.IVDs.Count > 0)
                    {
                        foreach (var ivdInfo in info.IVDs)
                        {
                            // Only incoming IVDs whose type belongs to the BC68 serial are
                            // corrected. Any other type is left unchanged.
                            if (InstrumentSerials.BC68Serial.HasInstrument(ivdInfo.InstrumentType))
                            {
                                IIVD temp = null;
                                // Commport-channel infos match a current commport IVD by serial
                                // number. Every other channel matches a current hema-channel IVD
                                // by name. The first match in the pool wins.
                                if (info.Channel == AnalyzerChannelType.CommportChannel)
                                {
                                    temp = curIvds.Find(n => n.Channel == AnalyzerChannelType.CommportChannel && n.SerialNo == ivdInfo.SerialNo);    
                                }
                                else 
                                {
                                    temp = curIvds.Find(n => n.Channel == AnalyzerChannelType.HemaChannel && n.Name == ivdInfo.Name);   
                                }

                                // The stored type is copied only if it belongs to the same serial.
                                // Example: stored type X and incoming type Y, both in that serial,
                                // resets the incoming IVD to X; a stored type outside the serial
                                // leaves Y.
                                if (temp != null && InstrumentSerials.BC68Serial.HasInstrument(temp.InstrumentType))
                                {
                                    ivdInfo.InstrumentType = temp.InstrumentType;
                                }
                            }   
                        }  
                    }
                }  
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AnalyzerManagerApp.CorrectIvdInfo: inputInvalid is {0}",
                    inputInvalid);
            }
        }

        /// <summary>
        /// 记录仪器信息
        /// </summary>
        /// <param name="infos">仪器信息</param>
        private void RecordAnalyzer(List<AnalyzerInfo> infos)
        {
            // Builds one log text for the whole list: a header per analyzer, then per-IVD fields
            // selected by the channel's Record* predicates, then a closing brace.
            if (null == infos)
            {
                throw new ArgumentNullException("infos");
            }

            StringBuilder builder = new StringBuilder();
            var instrumentGroup = InstrumentService.Instance.GetInstrumentGroup();
            foreach (var analyzer in infos)
            {
                // Single analyzers get only a label. Every other analyzer reads ControlDevice,
                // which must therefore be non-null.
                if (analyzer.IsSingle)
                {
                    builder.Append(ResManager.GetStrOrId("IDS_SET_SINGLE_INSTRUMENT") + "{ ");
                }
                else if (analyzer.ControlDevice.ControlDeviceType == ControlDeviceType.Cal3000 ||
                    analyzer.ControlDevice.ControlDeviceType == ControlDeviceType.Cal3000Plus)
                {
                    builder.Append(ResManager.GetStrOrId("IDS_SET_DEFAULT_NAME_CAL3000") +
                        "{ " +
                        ResManager.GetStrOrId("IDS_COMMON_NAME") + ": " +
                        analyzer.Name + "； ");
                }
                else
                {
                    // Control device types not matched below leave the label empty, but the name
                    // and IP are still written.
                    string firstRecord = string.Empty;
                    if (analyzer.ControlDevice.ControlDeviceType == ControlDeviceType.Cal6000)
                    {
                        firstRecord = ResManager.GetStrOrId("IDS_SET_DEFAULT_NAME_CAL6000");
                    }
                    else if (analyzer.ControlDevice.ControlDeviceType == ControlDeviceType.Cal8000)
                    {
                        if (analyzer.IVDs.Exists(i => InstrumentSerials.BC75Serial.HasInstrument(i.InstrumentType)))
                        {
                            firstRecord = ResManager.GetStrOrId("IDS_SET_DEFAULT_NAME_CAL7000_V");
                        }
                        else
                        {
                            firstRecord = ResManager.GetStrOrId("IDS_SET_DEFAULT_NAME_CAL8000");
                        }
                    }

                    builder.Append(firstRecord +
                        "{ " +
                        ResManager.GetStrOrId("IDS_COMMON_NAME") + ": " +
                        analyzer.Name + ", " +
                        ResManager.GetStrOrId("IDS_GESETTING_COMMNICATION_IPADDRESS") + ": " +
                        analyzer.ControlDevice.IP + "； ");
                }

                // IVDs is indexed without a null check, so each info must carry a non-null IVDs
                // list.
                for (int index = 0; index < analyzer.IVDs.Count; index++)
                {
                    var ivd = analyzer.IVDs[index];
                    var channel = analyzer.Channel;
                    if (channel.RecordName())
                    {
                        builder.Append(ResManager.GetStrOrId("IDS_COMMON_NAME") + ": " + ivd.Name + ", ");
                    }
                    if (channel.RecordSerialNo())
                    {
                        builder.Append(ResManager.GetStrOrId("IDS_SET_SERIAL_NO") + ": " + ivd.SerialNo + ", ");
                    }
                    if (channel.RecordIP())
                    {
                        builder.Append(ResManager.GetStrOrId("IDS_GESETTING_COMMNICATION_IPADDRESS") + ": " + ivd.IP + ", ");
                    }
                    if (channel.RecordPort())
                    {
                        builder.Append(ResManager.GetStrOrId("IDS_GESETTING_COMMNICATION_PORT") + ": " + ivd.Port.ToString() + ", ");
                    }
                    if (channel.RecordReceiveDir())
                    {
                        builder.Append(ResManager.GetStrOrId("IDS_RECEIVE_DIRECTORY") + ": " + ivd.ReceiveDir + ", ");
                    }
                    if (channel.RecordSendDir())
                    {
                        builder.Append(ResManager.GetStrOrId("IDS_SEND_DIRECTORY") + ": " + ivd.SendDir + ", ");
                    }
                    if (channel.RecordProtocolType())
                    {
                        builder.Append(ResManager.GetStrOrId("IDS_PROTOCOL_TYPE") + ": " + ivd.ProtocolType + ", ");
                    }
                    if (channel.RecordInstrumentType())
                    {
                        // The instrument category name comes from the instrument group entry whose
                        // CurInstrument matches. When no entry matches, an empty name is written.
                        var curInstrumentClass = instrumentGroup.FirstOrDefault(p => p.CurInstrument == ivd.InstrumentType);
                        var curInstrumentClassName = curInstrumentClass == null ? string.Empty : 
                            ResManager.GetStrOrId(curInstrumentClass.NameIDS);
                        builder.Append(ResManager.GetStrOrId("IDS_CONNECTION_INSTRUMENTCATEGORY") + ": " + curInstrumentClassName + "； ");
                    }
                }

                builder.Append("} "); 
            }

            string report = builder.ToString();
            string operatorStr = LogHelper.GetOperatorStr(this.Context);
            // The whole list produces a single user-log event, attributed to the current caller's
            // operator and access level.
            UserLogger.RecordEvent(string.Empty, operatorStr, LogType.OtherLog,
                                    ResManager.GetStrOrId("IDS_SET_INSTRUMENT_COMMUNICATION"),
                                    report, LogHelper.GetAccessLevel(this.Context));
        }

        /// <summary>
        /// update the analyzer summary model.
        /// </summary>
        /// <param name="infos">the analyzers information.</param> 
        private void UpdateAnalyzerSummaryModel(List<AnalyzerInfo> infos)
        {
            // A null or empty list sets AnalyzerSummarys to null, not to an empty list.
            if (null == infos || infos.Count <= 0)
            {
                AnalyzerSummaryModel.Instance.AnalyzerSummarys = null;
                return;
            }

            var summarys = new List<AnalyzerSummary>();
            foreach (var p in infos)
            {
                var temp = new AnalyzerSummary();
                temp.Identifier = p.Identifier;
                // Name fallback order: the analyzer name, then the control device IP, then the
                // first IVD's IP. If none is available, Name is left unset.
                if (string.IsNullOrEmpty(p.Name))
                {
                    if (null != p.ControlDevice)
                    {
                        temp.Name = p.ControlDevice.IP;
                    }
                    else if (null != p.IVDs && p.IVDs.Count > 0)
                    {
                        temp.Name = p.IVDs[0].IP;
                    }
                }
                else 
                { 
                    temp.Name = p.Name;
                }
                summarys.Add(temp);
            }

            // The new list replaces the old one only after it has been fully built.
            AnalyzerSummaryModel.Instance.AnalyzerSummarys = summarys;
        }

        /// <summary>
        /// 记录计数规则修改
        /// </summary>
        /// <param name="analyzer">活动仪器名</param>
        /// <param name="curorder">修改前的计数规则</param>
        /// <param name="neworder">修改后后的计数规则</param>
        private void RecordRackOrderModify(string analyzer, List<RackOrder> curorder, List<RackOrder> neworder)
        {
            var cur = new StringBuilder();
            // Each order is formatted as "[lower:1, upper:50, type:..., reexam:False]," and the
            // trailing comma is removed afterwards. An empty or null list is written as the
            // localized "empty" text instead.
            if (null == curorder || curorder.Count <= 0)
            {
                cur.Append(ResManager.GetStrOrId("IDS_MICROCHECK_PARAM_EMPTY")); 
            }
            else
            {
                foreach (var p in curorder)
                {
                    cur.Append(string.Format("[{0}:{1}, {2}:{3}, {4}:{5}, {6}:{7}],",
                    ResManager.GetStrOrId("IDS_RACK_LOWER"), p.StartRange,
                    ResManager.GetStrOrId("IDS_RACK_UPPER"), p.EndRange,
                    ResManager.GetStrOrId("IDS_BLOOD_TYPE_TITLE"), p.AnalyseItems,
                    ResManager.GetStrOrId("IDS_REEXAM_RACK"), p.IsReexamRack)); 
                }
                // Drops the comma left after the last bracketed entry; this is reached only when
                // at least one entry was appended.
                cur.Remove(cur.Length - 1, 1); 
            }
            var newstr = new StringBuilder();
            if (null == neworder || neworder.Count <= 0)
            {
                newstr.Append(ResManager.GetStrOrId("IDS_MICROCHECK_PARAM_EMPTY"));
            }
            else
            {
                foreach (var p in neworder)
                {
                    newstr.Append(string.Format("[{0}:{1}, {2}:{3}, {4}:{5}, {6}:{7}],",
                    ResManager.GetStrOrId("IDS_RACK_LOWER"), p.StartRange,
                    ResManager.GetStrOrId("IDS_RACK_UPPER"), p.EndRange,
                    ResManager.GetStrOrId("IDS_BLOOD_TYPE_TITLE"), p.AnalyseItems,
                    ResManager.GetStrOrId("IDS_REEXAM_RACK"), p.IsReexamRack));
                }
                newstr.Remove(newstr.Length - 1, 1);
            }
            // The doubled braces give literal braces. The result reads "name:{[old...]} ->
            // {[new...]}".
            UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(this.Context), LogType.OtherLog,
                                    ResManager.GetStrOrId("IDS_SAMPLE_RACK_ORDER"),
                                    string.Format("{0}:{{{1}}} -> {{{2}}}", analyzer, cur, newstr),
                                    LogHelper.GetAccessLevel(this.Context));
        }
        
        /// <summary>
        /// 删除多余的目录
        /// </summary>
        /// <param name="infos">已更新的仪器信息</param>
        private void DeleteSurplusHemaDir(List<AnalyzerInfo> infos)
        {
            // A null list is treated as empty, so every subdirectory of the data directory counts
            // as unreferenced.
            if (null == infos)
            {
                infos = new List<AnalyzerInfo>();
            }
            List<string> curAnalyzerDirs = new List<string>();
            foreach (var info in infos)
            {
                // Only LIS-channel IVDs contribute kept names, taken from both ReceiveDir and
                // SendDir.
                if (info.Channel == AnalyzerChannelType.LisChannel && null != info.IVDs)
                {
                    curAnalyzerDirs.AddRange(info.IVDs.Select(p => p.ReceiveDir).ToList());
                    curAnalyzerDirs.AddRange(info.IVDs.Select(p => p.SendDir).ToList());
                }
            }

            try
            {
                List<string> usedDirFullPath = new List<string>();
                string dir = AnalyzerActivateService.Instance.GetHemaAnalyzerDataDirPath();

                if (Directory.Exists(dir))
                {
                    DirectoryInfo di = new DirectoryInfo(dir);
                    foreach (DirectoryInfo p in di.GetDirectories())
                    {
                        // Subdirectory names, not full paths, are compared exactly and
                        // case-sensitively with the kept names. Example: subdirectories A, B and C
                        // with only A referenced collects B and C.
                        if (!curAnalyzerDirs.Contains(p.Name))
                        {
                            usedDirFullPath.Add(p.FullName);
                        }
                    }

                    // Nothing to remove, so no temporary directory is created and no task is
                    // queued.
                    if (0 == usedDirFullPath.Count)
                    {
                        return;
                    }

                    // A new GUID-named directory is created inside the data directory, and each
                    // collected directory is moved under its own GUID name into it, so deletion
                    // can later remove one root.
                    string tmpDir = Path.Combine(dir, CommonTypes.GuidCreator.NewGuid().ToString());
                    FileSystemOperator.CreateDir(tmpDir, true);

                    // If the temporary directory was not created, nothing is moved, but the
                    // deletion task below is still queued for tmpDir.
                    if (Directory.Exists(tmpDir))
                    {
                        var weFailDir = new List<string>();

                        foreach (var p in usedDirFullPath)
                        {
                            // Sharing is removed before the move. The move happens even if
                            // unsharing fails, and failures are only logged after the loop.
                            var isSuccess = CancelSharedDirProperties(p);
                            if (!isSuccess)
                            {
                                weFailDir.Add(p);
                            }

                            FileSystemOperator.MoveDirectory(p, Path.Combine(tmpDir, CommonTypes.GuidCreator.NewGuid().ToString()),
                                true);
                        }

                        weFailDir.ForEach(p =>
                            GenericLogger<TraceLogger>.RecordInfo("Cancel Hema ShareDir Properties fail, dir is {0}", p));
                     
                    }

                    // The deletion is deferred to the background worker, so SetAnalyzers does not
                    // wait for it.
                    var backWorker = CasualWorkersService.Instance.GetWorker<ActionCasualWorker>(this.backWorkerName);
                    Action action = () =>
                        {
                            bool isDeleteSuccess = true;
                            try
                            {
                                // The first failed delete is followed by one more attempt after
                                // sleepTime milliseconds. The second attempt's result is not
                                // checked, and the trace line is written after it.
                                isDeleteSuccess = FileSystemOperator.DeleteDir(tmpDir, true);
                                if (!isDeleteSuccess)
                                {
                                    Thread.Sleep(sleepTime);
                                    FileSystemOperator.DeleteDir(tmpDir, true);
                                    GenericLogger<TraceLogger>.RecordInfo("AnalyzerManageApp.DeleteSurplusHemaDir: deleteDir fail, try again");
                                }
                            }
                            catch (Exception ex) 
                            {
                                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                                // Critical exceptions are rethrown on the worker's thread; others
                                // are only logged.
                                if (ExceptionHelper.IsCritialException(ex))
                                {
                                    throw;
                                } 
                            }
                        }; 

                    // With no worker, the moved directories stay inside the temporary directory.
                    if (null != backWorker)
                    {
                        backWorker.AddTask(action);
                    }
                    else
                    {
                        GenericLogger<TraceLogger>.RecordInfo("AnalyzerManageApp.DeleteSurplusHemaDir: ActionCasualWorker worker is null");
                    }
                }
            }
            catch (Exception ex)
            {
                // Non-critical exceptions are logged and swallowed, so cleanup problems do not
                // change SetAnalyzers' result.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                } 
            }
        }

        /// <summary>
        /// 取消共享目录属性
        /// </summary>
        /// <param name="dirFullPath">要取消属性目录的全路径</param>
        /// <returns>取消是否成功</returns>
        private bool CancelSharedDirProperties(string dirFullPath)
        {
            // A null or blank path is treated as success without starting any process.
            dirFullPath = dirFullPath == null ? string.Empty : dirFullPath.Trim();
            if (string.IsNullOrEmpty(dirFullPath))
            {
                return true;
            }
            var sw = new Stopwatch();
            try
            {
                sw.Start(); 
                Process proc = new Process(); 
                // Runs the Windows net command without a shell or window and with its streams
                // redirected.
                proc.StartInfo.FileName = "net.exe";
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardInput = true;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.RedirectStandardError = true;
                proc.StartInfo.CreateNoWindow = true;

                // The share name is the last path segment. For example, "D:\Data\Lab2" runs: share
                // "Lab2" /del.
                string dirName = Path.GetFileName(dirFullPath);
                string argStr = string.Format("share \"{0}\" /del", dirName); 

                proc.StartInfo.Arguments = argStr;
                proc.Start();  
                // Standard input is closed at once, and the method blocks until the command exits.
                // Its exit code and output are not examined, so true means the command ran, not
                // that a share was removed.
                proc.StandardInput.Close();
                proc.WaitForExit();
                proc.Close();
                return true;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                } 
                // A non-critical failure to start or run the process returns false, which the
                // caller records as a failed directory.
                return false;
            }
            finally
            {
                sw.Stop();
                // Elapsed milliseconds are logged on every exit path.
                GenericLogger<TraceLogger>.RecordInfo("AnalyzerManagerApp.CancelSharedDirProperties:sw is {0}", sw.ElapsedMilliseconds);
            }
        }  
    }
}
