/*
 * Serves as the view model for one sample tab. It holds the current sample id, the tab
 * specification and the latest sample collection, and forwards queries and state changes to
 * ClientServiceOP.Instance.SampleManagerService. The resolve, print, audit, comm and batch-poll
 * operations share one pattern: call the service, return early if nothing succeeded, then queue
 * SampleStateChanged through the SwitchThreadWrapper with TryBeginInvoke, and log failures in a
 * finally block. Collection refreshes replace the data field and notify any subscribers even when
 * the new model is null. The tab type in the specification decides which server-side collection
 * several calls target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CustomControls;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// Sample Collection View Model
    /// </summary>
    public class SampleCollectionViewModel : ISampleCollectionViewModel
    {
        #region Private Fields

        /// <summary>
        /// Switch Thread Wrapper
        /// </summary>
        private SwitchThreadWrapper invoker;

        /// <summary>
        /// Sample specification
        /// </summary>
        private SampleTabSpecification sampleSpecification;

        /// <summary>
        /// Sample Collection Model
        /// </summary>
        private SampleCollectionModel data;

        /// <summary>
        /// Current Sample
        /// </summary>
        private SampleViewModel sampleViewModel;

        /// <summary>
        /// Current Sample Id
        /// </summary>
        private string curSampleId;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="srcInvoker">Switch Thread Wrapper</param>
        /// <param name="sampleSpecification">Sample specification</param>
        /// <param name="model">Current sample</param>
        public SampleCollectionViewModel(SwitchThreadWrapper srcInvoker, SampleTabSpecification sampleSpecification, SampleViewModel model)
        {
            // Only the invoker is validated here. The state-change methods and RaiseRefreshSamples
            // post their events through it, while the specification and sample model are stored as
            // given.
            if (srcInvoker == null)
            {
                throw new ArgumentNullException("srcInvoker");
            }
                  
            this.invoker = srcInvoker;
            this.sampleSpecification = sampleSpecification;
            this.sampleViewModel = model;
        }

        #endregion

        #region Events

        #region Implementation of ISampleCollectionViewModel

        /// <summary>
        /// Sample with specified id is set as current sample.
        /// </summary>
        public event EventHandler<CurSampleChangedEventArgs> CurSampleChanged;

        /// <summary>
        /// Collection is refreshed
        /// </summary>
        public event EventHandler<SampleCollectionChangedEventArgs> SampleCollectionChanged;

        /// <summary>
        /// Sample is operated.
        /// </summary>
        public event EventHandler<SampleOperateEventArgs> SampleStateChanged;

        /// <summary>
        /// Sample collection dirty changed.
        /// </summary>
        public event EventHandler<SampleCollectionDirtyEventArgs> SampleCollectionDirty;

        /// <summary>
        /// Sample collection added
        /// </summary>
        public event EventHandler<SampleCollectionAddEventArgs> SampleCollectionAdded;

        /// <summary>
        /// 报警样本提醒
        /// </summary>
        public event EventHandler AlarmSamplesNotice;

        /// <summary>
        /// 刷新样本
        /// </summary>
        public event EventHandler RefreshSamples;

        #endregion

        #endregion

        #region Public Properties

        #region Model

        /// <summary>
        /// Gets the sample collection model
        /// </summary>
        public SampleCollectionModel Data
        {
            // Stays null until UpdateCollection or RefreshOrderSamples assigns a model, and
            // becomes null again when either receives none.
            get { return this.data; }
        }

        /// <summary>
        /// Gets the id of current sample
        /// </summary>
        public string CurSampleId
        {
            // Stays null until SetCurrentSample is first called. It holds the last requested id,
            // whether or not the service accepted it.
            get { return this.curSampleId; }
        }

        #endregion

        /// <summary>
        /// 样本列表属性
        /// </summary>
        public SampleTabSpecification TabSpecification
        {
            // Returns whatever specification was passed to the constructor or last set by
            // UpdateSampleTabSpecification.
            get { return this.sampleSpecification; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets current sample by specified id. 
        /// </summary>
        /// <param name="id">Sample id</param>
        /// <param name="isForce">Whether to force notice listener</param>
        /// <returns>Whether set current sample succeed.</returns>
        public bool SetCurrentSample(string id, bool isForce = false)
        {
            bool res = true;
            // A repeated id without isForce is a no-op that returns true, touching neither the
            // service nor CurSampleChanged. For example, with current "S1", SetCurrentSample("S1")
            // returns at once, while SetCurrentSample("S1", true) calls the service and raises the
            // event.
            if (id == this.curSampleId && !isForce)
            {
                return true;
            }

            // The local id is stored before the service call. So CurSampleId reflects the request
            // even when the service returns false, and CurSampleChanged is raised regardless of
            // that result.
            this.curSampleId = id;
            res =
                ClientServiceOP.Instance.SampleManagerService.SetCurrentSample(this.sampleSpecification.CusSampleTabType, this.curSampleId);

            DelegateHelper.RaiseEvent(this.CurSampleChanged, this, new CurSampleChangedEventArgs(this.curSampleId));
            return res;
        }

        /// <summary>
        /// 获得当前样本的样本视图模型，便于后续操作
        /// </summary>
        /// <returns></returns>
        public SampleViewModel GetCurrentSample()
        {
            // Returns the SampleViewModel given to the constructor; SetCurrentSample never
            // replaces it.
            return sampleViewModel;
        }

        /// <summary>
        /// 获取一个样本的类表相关字段，如果id为空返回null
        /// </summary>
        /// <param name="id">指定样本</param>
        /// <returns>所有样本的类表相关字段</returns>
        public SampleDisplayFields QuerySampleFields(string id)
        {
            // A null or empty id short-circuits to null without any service call.
            if (String.IsNullOrEmpty(id))
            {
                return null;
            }

            // The lookup is scoped to this tab's sample tab type.
            return ClientServiceOP.Instance.SampleManagerService.QuerySampleFields(this.sampleSpecification.CusSampleTabType, id);
        }

        /// <summary>
        /// 获取一个样本的表格相关字段，如果id为空返回null
        /// </summary>
        /// <param name="id">指定id</param>
        /// <returns>所有样本表格相关字段</returns>
        public TableDisplayFields QueryTableFields(string id)
        {
            if (String.IsNullOrEmpty(id))
            {
                return null;
            }

            // Unlike QuerySampleFields, only the id is passed here, not the tab type.
            return ClientServiceOP.Instance.SampleManagerService.QueryTableFields(id);         
        }

        /// <summary>
        /// 设置样本为已解决的状态
        /// </summary>
        /// <param name="id">更新的样本ID，不能为空</param>
        /// <param name="version">样本的版本信息， 如果为空则不作版本比较</param>
        /// <returns>设置的结果</returns>
        public OperateResult SetResolvedState(string id, string version)
        {
            if (String.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }
            // res starts as Unknown, so the finally log shows Unknown if Resolve throws before
            // assigning it.
            OperateResult res = OperateResult.Unknown;
            bool tryBeginInvokeRes = false;
            // isSuccess becomes true only after the event has been queued. The finally block
            // therefore logs every other exit, including early returns and exceptions.
            bool isSuccess = false;
            try
            {
                res = ClientServiceOP.Instance.SampleManagerService.Resolve(id, version);

                // Any result other than True is returned unchanged and no event is raised.
                if (OperateResult.True != res)
                {
                    return res;
                }

                // Event raising is wrapped in a delegate so the invoker can run it asynchronously
                // on its own thread instead of on the caller's.
                MethodHandle mh = delegate
                {
                    DelegateHelper.RaiseEvent(this.SampleStateChanged, this, new SampleOperateEventArgs(id));
                };

                // If the invoker refuses the delegate, the result becomes Unknown even though the
                // server-side resolve already succeeded.
                tryBeginInvokeRes = invoker.TryBeginInvoke(mh);
                if (!tryBeginInvokeRes)
                {
                    return res = OperateResult.Unknown;
                }
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SetResolvedState:fail, id is {0}, res is {1}, tryBeginInvokeRes is {2}, isSuccess is {3}.",
                        id, res, tryBeginInvokeRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// 设置样本为已打印状态
        /// </summary>
        /// <param name="sampleId">样本ID</param>
        /// <param name="testIds">描述ID</param>
        /// <returns>设置的结果</returns>
        public bool SetTestPrintState(string sampleId, List<string> testIds)
        {
            if (String.IsNullOrEmpty(sampleId))
            {
                throw new ArgumentNullException("id");
            }
            bool tryBeginInvokeRes = false;
            // Stays false when the service throws, so the finally check below logs exceptions as
            // well as refusals.
            bool res = false;
            try
            {
                res = ClientServiceOP.Instance.SampleManagerService.SetTestPrintState(sampleId, testIds);
                // A false result from the service returns at once; tryBeginInvokeRes is still
                // false, so the failure is logged.
                if (!res)
                {
                    return false;
                }
                MethodHandle mh = delegate
                {
                    DelegateHelper.RaiseEvent(this.SampleStateChanged, this, new SampleOperateEventArgs(sampleId));
                };

                tryBeginInvokeRes = invoker.TryBeginInvoke(mh);
                if (!tryBeginInvokeRes)
                {
                    return false;
                }
                return true;
            }
            finally
            {
                // There is no separate success flag here. Failure is inferred from either flag
                // being false, and the log labels res as isSuccess.
                if (!res || !tryBeginInvokeRes)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleCollectionViewModel.SetTestPrintState:fail, sample is {0}, testIds is {1}, tryBeginInvokeRes is {2}, isSuccess is {3}.",
                        sampleId, testIds, tryBeginInvokeRes, res);
                }
            }                        
        }

        /// <summary>
        /// 通用审核状态设置
        /// </summary>
        /// <param name="id">样本ID，不能为空</param>
        /// <param name="audit">审核状态，true表示审核，false表示未审核</param>
        /// <param name="version">样本的版本信息， 如果为空则不作版本比较</param>
        /// <param name="reportTypes">设置的报告类型</param>
        /// <returns>设置的结果</returns>
        public ReportOperateResult SetCommonAuditState(string id, bool audit, string version, ReportType[] reportTypes)
        {
            if (String.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }
            ReportOperateResult res = new ReportOperateResult();
            bool tryBeginInvokeRes = false;
            bool isSuccess = false;
            try
            {
                // A true audit calls CommonSingleAudit and a false one calls Unaudit, both with
                // the same version and report types.
                if (audit)
                {
                    res = ClientServiceOP.Instance.SampleManagerService.CommonSingleAudit(id, version, reportTypes);
                }
                else
                {
                    res = ClientServiceOP.Instance.SampleManagerService.Unaudit(id, version, reportTypes);
                }

                // The event fires if at least one report type succeeded. With two requested types
                // of which one succeeds, SampleStateChanged is still raised and the mixed result
                // is returned.
                if (res.OperateSuccessReportTypes.Count() <= 0)
                {
                    return res;
                }

                MethodHandle mh = delegate
                {
                    DelegateHelper.RaiseEvent(this.SampleStateChanged, this, new SampleOperateEventArgs(id));
                };

                tryBeginInvokeRes = invoker.TryBeginInvoke(mh);
                if (!tryBeginInvokeRes)
                {
                    // When queuing fails, the server's per-type results are discarded. Every
                    // requested type is reported as Unknown.
                    return res = new ReportOperateResult { ReportOpResults = reportTypes.ToDictionary(r => r, r => OperateResult.Unknown) };
                }
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SetCommonAuditState:fail, id is {0}, audit is {1}, res is {2}, tryBeginInvokeRes is {3}, isSuccess is {4}.",
                        id, audit, res, tryBeginInvokeRes, isSuccess);
                }
            }            
        }

        /// <summary>
        /// 通用远程操作设置
        /// </summary>
        /// <param name="id">样本ID，不能为空</param>
        /// <param name="reportTypes">操作的报告类型</param>
        /// <param name="version">样本的版本信息， 如果为空则不作版本比较</param>
        /// <param name="commType">远程操作的类型</param>
        /// <returns>操作的结果</returns>
        public List<SampleCommResult> SetCommState(string id, List<ReportType> reportTypes, string version, CommunicationContentType commType)
        {
            if (String.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }
            if (reportTypes == null)
            {
                throw new ArgumentNullException("reportTypes");
            }
            // res is used only for the log and for building the success list below.
            SampleCommResult res = SampleCommResult.InvalidOperation;
            bool tryBeginInvokeRes = false;
            bool isSuccess = false;
            try
            {
                // The service result is a set of key/value pairs whose values are one
                // SampleCommResult per entry.
                var commResult = ClientServiceOP.Instance.SampleManagerService.Comm(id, reportTypes.ToArray(), version, commType);
                // A single non-Ok value aborts the operation: all values are returned in the
                // service's order and no event is raised. This is stricter than the audit methods,
                // where one success is enough. An empty service result passes this check.
                if(commResult.Any(p=>p.Value != SampleCommResult.Ok))
                {
                    return commResult.Select(p => p.Value).ToList();
                }

                MethodHandle mh = delegate
                {
                    DelegateHelper.RaiseEvent(this.SampleStateChanged, this, new SampleOperateEventArgs(id));
                };

                tryBeginInvokeRes = invoker.TryBeginInvoke(mh);
                if (!tryBeginInvokeRes)
                {
                    // On a queue failure, the list holds one InvalidOperation per requested report
                    // type.
                    return reportTypes.Select(p => SampleCommResult.InvalidOperation).ToList();
                }
                res = SampleCommResult.Ok;
                isSuccess = true;
                // On success, the list has one Ok per requested type. For example, three types
                // give [Ok, Ok, Ok], built from reportTypes rather than from the service's own
                // values.
                return reportTypes.Select(p => res).ToList();
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleCollectionViewMode.SetCommState:fail, id is {0}, res is {1}, tryBeginInvokeRes is {2}, isSuccess is {3}.",
                        id, res, tryBeginInvokeRes, isSuccess);
                }
            }           
        }
        
        /// <summary>
        /// 按照各类型的样本顺序更新样本
        /// </summary>
        /// <param name="orderColumn">更新的条件</param>
        /// <returns>更新是否成功</returns>
        public bool RefreshOrderSamples(SampleOrderField orderColumn)
        {
            // Query tabs are rejected; only the other tab types have a server-side ordered
            // collection to refresh.
            if (SampleTabType.Query == sampleSpecification.CusSampleTabType)
            {
                throw new ArgumentException("CusSampleTabType");
            }

            // The server returns the reordered collection together with the ids of samples whose
            // data changed.
            SampleCollectionModelExtension collectionExtension =
                ClientServiceOP.Instance.SampleManagerService.RefreshSpecificOrderSamples(sampleSpecification.CusSampleTabType, orderColumn);
            // If the server returns nothing, this stays null. UpdateCollection then clears data,
            // returns false and still notifies listeners.
            SampleCollectionModel sampleCollectionModel = null;
            if (collectionExtension != null)
            { 
                sampleCollectionModel = collectionExtension.SampleCollectionModel;

                // Null DirtyIds is treated as empty. The dirty event is raised only when at least
                // one id exists, and before the collection update, so listeners learn of dirty
                // rows first.
                List<string> sampleDirtyIds = collectionExtension.DirtyIds == null ? new List<string>() : collectionExtension.DirtyIds.ToList();
                if (sampleDirtyIds.Count > 0)
                {
                    this.RaiseSampleCollectionDirty(sampleDirtyIds);
                }
            }

            //更新失败也要发送更新通知，将列再重置位默认， 避免无法刷新
            return this.UpdateCollection(sampleCollectionModel);  
        }

        /// <summary>
        /// 触发刷新样本报警状态显示事件
        /// </summary>
        public void RaiseRefreshSamples()
        {
            // The result of TryBeginInvoke is ignored here, and a refused refresh is not logged.
            MethodHandle mh = delegate
            {
                DelegateHelper.RaiseEvent(this.RefreshSamples, this);
            };

            //报警声音频率变化时，可能会出现报警不响的问题，故使用非阻塞
            this.invoker.TryBeginInvoke(mh);
        }

        /// <summary>
        /// 删除指定样本组
        /// </summary>
        /// <param name="id">样本组Id，不可为空</param>
        /// <param name="isSample">待删除的是否为样本</param>
        /// <returns>删除成功或者失败</returns>
        public OperateResult DeleteSample(string id, bool isSample = true)
        {
            // The id is passed straight to the service without validation, and neither data nor
            // any event is updated here.
            return ClientServiceOP.Instance.SampleManagerService.DeleteSample(id, isSample);
        }

        /// <summary>
        /// 触发集合脏数据列表
        /// </summary>
        /// <param name="dirtyIds"></param>
        public void RaiseSampleCollectionDirty(List<string> dirtyIds)
        {
            // The handler is copied to a local first so an unsubscribe between the null check and
            // the call cannot null it. It is raised synchronously on the caller's thread, not
            // through the invoker.
            EventHandler<SampleCollectionDirtyEventArgs> sampleCollectionDirty = this.SampleCollectionDirty;
            if (sampleCollectionDirty != null)
            {
                SampleCollectionDirtyEventArgs e = new SampleCollectionDirtyEventArgs(dirtyIds);
                sampleCollectionDirty(this, e);
            }
        }

        /// <summary>
        /// 新增样本事件总通知
        /// </summary>
        /// <param name="addDict"></param>
        public void RaiseSampleCollectionAdded(Dictionary<string, SampleGroupType> addDict)
        {
            // Raised synchronously on the caller's thread, unlike SampleStateChanged, which goes
            // through the invoker.
            DelegateHelper.RaiseEvent(this.SampleCollectionAdded, this, new SampleCollectionAddEventArgs(addDict));
        }

        /// <summary>
        /// 报警样本的提醒
        /// </summary>
        public void RaiseAlarmSamplesNotice()
        {
            // Raised synchronously with no arguments, so listeners must query the service for the
            // alarm samples themselves.
            DelegateHelper.RaiseEvent(this.AlarmSamplesNotice, this);
        }

        /// <summary>
        /// 开始批尾审
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public bool BeginBatchAudit(List<string> ids)
        {
            // Passes through directly to the service; PollBatchAudit is the method here that
            // raises SampleStateChanged during a batch.
            return ClientServiceOP.Instance.SampleManagerService.BeginBatchAudit(ids);
        }

        /// <summary>
        /// 批尾审结束
        /// </summary>
        public Dictionary<string, ReportOperateResult> EndBatchAudit()
        {
            // Returns the service's result dictionary unchanged and raises no event.
            return ClientServiceOP.Instance.SampleManagerService.EndBatchAudit();
        }


        /// <summary>
        /// 匹配结果实时传送
        /// </summary>
        /// <param name="id">样本ID，不能为空</param>
        /// <param name="reportTypes">操作的报告类型</param>
        /// <param name="version">样本的版本信息， 如果为空则不作版本比较</param>
        /// <returns>操作的结果</returns>
        public ReportOperateResult PollBatchAudit(string id, string version, ReportType[] reportTypes)
        {
            if (String.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            ReportOperateResult res = new ReportOperateResult();
            bool tryBeginInvokeRes = false;
            bool isSuccess = false;
            try
            {            
                res = ClientServiceOP.Instance.SampleManagerService.PollBatchAudit(id, version, reportTypes);

                // Unlike SetCommonAuditState, a null service result is tolerated. It is returned
                // as null and logged by the finally block.
                if (res == null || res.OperateSuccessReportTypes.Count() <= 0)
                {
                    return res;
                }

                MethodHandle mh = delegate
                {
                    DelegateHelper.RaiseEvent(this.SampleStateChanged, this, new SampleOperateEventArgs(id));
                };

                tryBeginInvokeRes = invoker.TryBeginInvoke(mh);
                if (!tryBeginInvokeRes)
                {
                    // As in SetCommonAuditState, a refused queue replaces the server results with
                    // Unknown for every requested report type.
                    return res = new ReportOperateResult { ReportOpResults = reportTypes.ToDictionary(r => r, r => OperateResult.Unknown) };
                }
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleCollectionViewMode.PollBatchAudit:fail, id is {0}, res is {1}, tryBeginInvokeRes is {2}, isSuccess is {3}.",
                        id, res, tryBeginInvokeRes, isSuccess);
                }
            }  
        }

        /// <summary>
        /// 更新样本集合
        /// </summary>
        /// <param name="newModel">更新后的样本集合</param>
        /// <returns>是否成功更新样本</returns>
        public bool UpdateCollection(SampleCollectionModel newModel,
            SampleCollectionUpdateType updateType = SampleCollectionUpdateType.Default)
        {
            // 强制进行一次集合变更事件
            bool isChange = true;
            // A null model clears data and yields false; any other model replaces data and yields
            // true.
            if (newModel == null)
            {
                this.data = null;
                isChange = false;
            }
            else
            {
                this.data = newModel;
                isChange = true;
            }

            // Subscribers are notified in both cases with the given updateType, so they must
            // handle Data being null.
            EventHandler<SampleCollectionChangedEventArgs> sampleCollectionChanged = this.SampleCollectionChanged;
            if (sampleCollectionChanged != null)
            {
                sampleCollectionChanged(this, new SampleCollectionChangedEventArgs(updateType));
            }

            return isChange;
        }

        /// <summary>
        /// 样本列表改变
        /// </summary>
        /// <param name="sampleTabSpecification"></param>
        public void UpdateSampleTabSpecification(SampleTabSpecification sampleTabSpecification)
        {
            // Later calls to SetCurrentSample, QuerySampleFields and RefreshOrderSamples use the
            // new tab type. The collection is not refreshed and no event is raised.
            this.sampleSpecification = sampleTabSpecification;
        }

        #endregion
    }
}
