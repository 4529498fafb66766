/*
 * Serves the quality-control (consistency) screens of one client context. It creates, queries,
 * updates, copies and deletes consistency groups through ConsistencyGroupAppHelper,
 * ConsistencyGroupService and the repositories, and it keeps a per-instance view model of the
 * selected group's samples. SwitchConsistencyGroup and UpdateConsistencyFilterConditon replace
 * that model (consistencyModel), while the ConsistencyGroupService event handlers patch it in
 * place, set freshState flags and record dirty sample ids. Callers poll
 * PollConsistencyCollectionData, then fetch a snapshot with RefreshCurrentConsistencyModel, which
 * clears the flags, or drain dirty ids with ObtainConsistencyDirtySamples. Archive, repository
 * deletion, sample deletion and export each run as one delegate BeginInvoke call tracked by its
 * own IAsyncResult field; Begin is refused until the matching End has taken that result, Dispose
 * ends or waits for all of them, and shared state is guarded by lock(this).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using System.Runtime.Remoting.Messaging;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Repositories;
using System.Diagnostics;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 质控管理：主要功能：
    /// 1、Master只读 删除和更新操作必须在Master里面做。Slave不能操作。
    /// 2、Master只做【数据计算、选择、删除等功能】，所有的表现层操作全部由Slave解析。
    /// 3、Master只有一个服务实例。等于 Slave用的的方法都放到一个 服务里，根据配置 读用Slave，写用Master。
    /// </summary>
    internal class ConsistencyManagementApp : ServiceProviderBase, IConsistencyManagementApp
    {
        /// <summary>
        /// Context passed to the constructor, checked to be non-null before it is stored.
        /// </summary>
        ClientServiceProviderContextBase context = null;

        /// <summary>
        /// Delegate that started the current archive run; EndArchiveAsync calls EndInvoke on this
        /// same instance with the stored result.
        /// </summary>
        Action archiveDelegate = null;
        /// <summary>
        /// Same pairing for repository deletion: EndDeleteConsistencyRepository finishes the call
        /// through this delegate.
        /// </summary>
        Action deleteConsistencyRepositoryDelegate = null;
        /// <summary>
        /// Non-null from a successful BeginArchiveAsync until EndArchiveAsync takes it, even after
        /// the run has completed; while it is set, further BeginArchiveAsync calls return false.
        /// </summary>
        IAsyncResult asyncArchiveResult = null;
        /// <summary>
        /// Same rule as the archive result, applied to BeginDeleteConsistencyRepositoryAsync and
        /// EndDeleteConsistencyRepository.
        /// </summary>
        IAsyncResult asyncDeleteConsistencyRepositoryResult = null;
        /// <summary>
        /// Started by BeginDeleteConsistencyRepositoryAsync; EndDeleteConsistencyRepository stops
        /// it, logs the milliseconds and sets it back to null.
        /// </summary>
        Stopwatch sw = null;
        /// <summary>
        /// Bit flags. UpdateConsistencyModel and the event handlers OR in NeedFresh or
        /// ForceFreshAll, and PollConsistencyCollectionData tests them with a mask. Only
        /// RefreshCurrentConsistencyModel sets the value back to False.
        /// </summary>
        ConsistencyFreshState freshState = ConsistencyFreshState.False;
        /// <summary>
        /// Pending export and sample-delete calls. No delegate field is kept for these; the End
        /// methods recover the delegate from the AsyncResult, and each field stays set until its
        /// End method or Dispose clears it.
        /// </summary>
        IAsyncResult exportAR = null;
        IAsyncResult deleteSampleAR = null;

        /// <summary>
        /// Maps a group identifier to the ids of samples reported as updated for that group, each
        /// id listed once. ObtainConsistencyDirtySamples empties only the list of the currently
        /// selected group.
        /// </summary>
        Dictionary<string, List<string>> dirtySamples = new Dictionary<string, List<string>>();
        /// <summary>
        /// Current filter condition and sample collection of the selected group. Every read and
        /// write happens under lock(this): public readers receive clones, UpdateConsistencyModel
        /// swaps in a new instance, and the event handlers edit the existing one in place.
        /// </summary>
        ConsistencyModel consistencyModel = new ConsistencyModel();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcContext"></param>
        public ConsistencyManagementApp(ClientServiceProviderContextBase srcContext)
            : base(srcContext)
        {
            // The base constructor has already been called with the same argument by the time this
            // check runs.
            if (srcContext == null)
            {
                throw new ArgumentNullException("srcContext");
            }

            // The next step subscribes to the service's events, so they reach this instance from
            // creation and keep calling it until Dispose unsubscribes.
            this.context = srcContext;

            //  注册本类中的相关事件
            RegisterEvent();
        }

        /// <summary>
        /// 创建 质控组基础 设置选项
        /// </summary>
        /// <returns></returns>
        private ConsistencyGroupServiceOption CreateConsistencyGroupServiceOption()
        {
            // Maps each consistency IVD type to its localized display name. Only BloodRoutine and
            // CRP get an entry, and the option also carries a localized default group name.
            Dictionary<ConsistencyIVDType, string> groupType2Name = new Dictionary<ConsistencyIVDType, string>();
            groupType2Name.Add(ConsistencyIVDType.BloodRoutine, ResManager.GetStrOrId("IDS_BLOOD_TYPE_TITLE"));
            groupType2Name.Add(ConsistencyIVDType.CRP, ResManager.GetStrOrId("IDS_SAMPLE_TEST_ITEM_CRP"));
            return new ConsistencyGroupServiceOption(ResManager.GetStrOrId("#单机组"), groupType2Name);
        }

        #region IConsistencyGroupManagementApp Members
        /// <summary>
        /// 创建默认的质控组基础列表(质控组数量与已发现的分析仪数量相同。只有WholeBlood和CRP才涉及质控，所以在创建时，若发现有分析仪是这两种类型，则先创建不同数量的只含空ivd设置的质控组)
        /// </summary>
        /// <returns></returns>
        public List<ConsistencyGroupModel> CreateDefaultConsistencyGroupModelSet()
        {
            List<ConsistencyGroupModel> groupModels = new List<ConsistencyGroupModel>();

            List<IAnalyzer> ivds = AnalyzerActivateService.Instance.Analyzers;

            // A null analyzer list is logged and yields an empty list instead of asking the group
            // service for defaults.
            if (ivds == null)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencyManagementApp.GetAnalyzers:get analyzers fail.");
                return groupModels;
            }

            // The group service builds the default groups from the active analyzers, using the
            // localized names from CreateConsistencyGroupServiceOption.
            groupModels = ConsistencyGroupService.Instance.CreateDefaultConsistencyGroupModelSet(ivds, CreateConsistencyGroupServiceOption());

            return groupModels;
        }

        /// <summary>
        /// 获取已设置的质控组
        /// </summary>
        /// <returns></returns>
        public List<ConsistencyGroupModel> QueryConsistencyGroupModelSet()
        {
            List<ConsistencyGroupModel> groupModels = new List<ConsistencyGroupModel>();

            IConsistencyGroupRepository consistencyGroupReps = null;
            ARContainer<IConsistencyGroup> consistencyGroups = null;
            // Set only after every group has been converted. The finally block therefore also logs
            // the early returns for a missing repository or result, and any exception passing
            // through; exceptions are not caught here.
            bool queryRet = false;
            try
            {
                consistencyGroupReps = (IConsistencyGroupRepository)RepositoryFactory.GetRepository(typeof(IConsistencyGroup));

                if (null == consistencyGroupReps)
                {
                    return groupModels;
                }

                consistencyGroups = consistencyGroupReps.QueryAll();

                if (null == consistencyGroups)
                {
                    return groupModels;
                }

                // Null entries are logged and skipped, so the result can be shorter than the
                // stored container.
                for (int i = 0; i < consistencyGroups.Count; i++)
                {
                    IConsistencyGroup group = consistencyGroups[i];
                    if (null == group)
                    {
                        GenericLogger<TraceLogger>.RecordInfo(@"ConsistencyManagementApp.QueryAllConsistencyGroupModels: null == group");
                        continue;
                    }

                    ConsistencyGroupModel groupMd = ConsistencyGroupAppHelper.ConsistencyGroups2GroupModel(group);

                    // Converts the group's parameter values into the units currently selected in
                    // UnitContext, so callers see values in the display units.
                    ConsistencyGroupService.Instance.ConvertConsistencyGroupParamModelUnit(groupMd, UnitContext.Instance.CurrentParamUnit);

                    groupModels.Add(groupMd);
                }

                queryRet = true;
            }
            finally
            {
                if (!queryRet)
                {
                    GenericLogger<TraceLogger>.RecordInfo(@"ConsistencyManagementApp.QueryAllConsistencyGroupModels:fail, reps is {0},isSuccess is {1}.", consistencyGroupReps, queryRet);
                }
            }

            return groupModels;
        }

        /// <summary>
        /// 更新质控组
        /// </summary>
        /// <param name="groupModel"></param>
        /// <returns></returns>
        public bool UpdateConsistencyGroupModel(ConsistencyGroupModel groupModel)
        {
            if (null == groupModel)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencyManagementApp.UpdateConsistencyGroupModel: null == groupmodel");
                return false;
            }


            // An empty identifier marks a group that has not been stored yet, so it is added
            // instead of updated. The log detail is built with no previous group and the new-group
            // flag, and is written only when the add succeeds.
            if (string.IsNullOrEmpty(groupModel.GroupIdentifier))
            {
                bool isAdd = ConsistencyGroupAppHelper.AddNewGroup(groupModel);

                if (isAdd)
                {
                    string groupLogInfo = ConsistencyGroupAppHelper.GetGroupUpdateDetails(groupModel, null, true);
                    ConsistencyGroupAppHelper.RecordConsistencyGroupLog(groupLogInfo, Context);

                }
                return isAdd;
            }

            IConsistencyGroup group = ConsistencyGroupAppHelper.QueryConsistencyGroup(groupModel.GroupIdentifier);

            if (null == group)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencyManagementApp.UpdateConsistencyGroupModel: null == group");
                return false;
            }

            // The change description is built before the update is applied, while the stored group
            // still holds the old settings to compare against. It is logged only if the update
            // succeeds.
            string groupInfo = ConsistencyGroupAppHelper.GetGroupUpdateDetails(groupModel, group, false);

            bool isUpdateSucc = ConsistencyGroupAppHelper.UpdateConsistencyGroupByModel(groupModel, group);

            if (isUpdateSucc)
            {
                ConsistencyGroupAppHelper.RecordConsistencyGroupLog(groupInfo, Context);
            }

            return isUpdateSucc;
        }

        /// <summary>
        /// 删除质控组
        /// </summary>
        /// <param name="groupModel"></param>
        /// <returns></returns>
        public bool DeleteConsistencyGroupModel(ConsistencyGroupModel groupModel)
        {
            if (null == groupModel)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencyManagementApp.DeleteConsistencyGroupModel: null == groupmodel");
                return false;
            }


            IConsistencyGroup group = ConsistencyGroupAppHelper.QueryConsistencyGroup(groupModel.GroupIdentifier);

            if (null == group)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencyManagementApp.DeleteConsistencyGroupModel: null == group");
                return false;
            }

            // The name is captured before deletion so the user log can still show it once the
            // group is gone.
            string name = group.GroupName;

            bool isDeleteSucc = ConsistencyGroupAppHelper.DeleteGroup(group);

            if (isDeleteSucc)
            {
                string groupInfo = string.Format("{0}: {1}", ResManager.GetStrOrId("IDS_CONSISTENCY_DELETE_GROUP"), name);

                ConsistencyGroupAppHelper.RecordConsistencyGroupLog(groupInfo, Context);
            }

            return isDeleteSucc;
        }

        /// <summary>
        /// 得到所有支持的报表参数
        /// </summary>
        /// <param name="instrumentTypes"></param>
        public List<string> GetAllReportParams(InstrumentType[] instrumentTypes)
        {
            if (null == instrumentTypes)
            {
                return new List<string>();
            }

            List<string> ret = new List<string>();

            // Requests only report-use parameters for the given instrument types, with no cell
            // series filter and the blood item type; the list created above is replaced by the
            // service's result.
            List<ParamUseType> paramUseType = new List<ParamUseType>() { ParamUseType.RePort };
            List<CellSeriesType> cellTypes = new List<CellSeriesType>() { CellSeriesType.None };

            ret = InstrumentService.Instance.GetParams(paramUseType, instrumentTypes.ToList(), cellTypes, ItemType.Blood);

            return ret;
        }

        /// <summary>
        /// 复制当前质控组的内容到其它质控组
        /// </summary>
        /// <param name="targetGroupModels">目标组</param>
        /// <param name="curSelectedGroupModel">当前选中组</param>
        /// <returns>没有成功的组 名称集</returns>
        public List<string> CopyCurGroupContentToTargetGroups(ConsistencyGroupModel[] targetGroupModels, ConsistencyGroupModel curSelectedGroupModel)
        {
            if (targetGroupModels == null)
            {
                throw new ArgumentNullException("targetGroupModels");
            }

            // Every early failure here returns the names of all target models, meaning nothing was
            // copied.
            if (null == curSelectedGroupModel)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencyManagementApp.CopyCurGroupContentToTargetGroups: null == curSelectedGroupModel");
                return targetGroupModels.Select(n => n.GroupName).ToList();
            }

            IConsistencyGroup curSelectedGroup = ConsistencyGroupAppHelper.QueryConsistencyGroup(curSelectedGroupModel.GroupIdentifier);

            if (null == curSelectedGroup)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencyManagementApp.CopyCurGroupContentToTargetGroups: null == curSelectedGroup");
                return targetGroupModels.Select(n => n.GroupName).ToList();
            }

            //复制失败的 组名称鉴定
            List<string> failGroupName = new List<string>();

            try
            {
                IConsistencyGroupRepository groupReps = (IConsistencyGroupRepository)RepositoryFactory.GetRepository(typeof(IConsistencyGroup));

                if (null == groupReps)
                {
                    return targetGroupModels.Select(n => n.GroupName).ToList();
                }

                // The IVD set of the active analyzers limits which instrument types of each target
                // group count as supported during the copy.
                List<IAnalyzer> analyzers = AnalyzerActivateService.Instance.Analyzers;

                List<IVDInfo> consistencyAnalyzersIvdsSet = ConsistencyGroupService.Instance.GetConsistencyAnalyzersIvdsSet(analyzers);

                // Each target is re-read from storage by identifier. A target that cannot be found
                // becomes null, is logged and skipped below, and so never appears in the failure
                // list.
                IConsistencyGroup[] targetGroups = targetGroupModels.Select(n => ConsistencyGroupAppHelper.QueryConsistencyGroup(n.GroupIdentifier)).ToArray();

                foreach (var targetGroup in targetGroups)
                {
                    if (null == targetGroup)
                    {
                        GenericLogger<TraceLogger>.RecordInfo(@"ConsistencyManagementApp.CopyCurGroupContentToTargetGroups: null == group");
                        continue;
                    }

                    List<InstrumentType> supportinstrumentTypes = GetSupportInstrumentTypes(targetGroup, consistencyAnalyzersIvdsSet);

                    // A target counts as failed if the copy fails or if persisting it with
                    // UpdateSetting fails. Because || short-circuits, the update is not attempted
                    // once the copy has already failed.
                    bool isCopyOk = ConsistencyGroupService.Instance.CopyCurGroupContentToTargetGroup(targetGroup, curSelectedGroup, supportinstrumentTypes);

                    //复制后更新不成功 也相当于不成功
                    if ((!isCopyOk) || (false == groupReps.Update(targetGroup, ConsistencyOperateType.UpdateSetting)))
                    {
                        failGroupName.Add(targetGroup.GroupName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Non-critical exceptions are logged and swallowed, and the names collected so far
                // are returned; targets after the failing one are in neither list. Critical
                // exceptions are rethrown after logging.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            return failGroupName;
        }

        /// <summary>
        /// 得到该组在当前环境下真正有效的 分析仪类型
        /// </summary>
        /// <param name="group"></param>
        /// <param name="consistencyAnalyzersIvdsSet"></param>
        /// <returns></returns>
        public List<InstrumentType> GetSupportInstrumentTypes(IConsistencyGroup group, List<IVDInfo> consistencyAnalyzersIvdsSet)
        {
            // Adds one entry per group IVD whose instrument type resolves to something other than
            // None against the given analyzer set. Duplicates are kept, so two IVDs of one type
            // add that type twice; a null group or null IVD list gives an empty list.
            List<InstrumentType> ret = new List<InstrumentType>();
            if (null == group || null == group.GroupIvdInfos)
            {
                return ret;
            }

            foreach (ConsistencyGroupIVDInfo ivd in group.GroupIvdInfos)
            {
                InstrumentType type = ConsistencyGroupAppHelper.GetIvdIInstrumentType(ivd, consistencyAnalyzersIvdsSet);
                if (type != InstrumentType.None)
                {
                    ret.Add(type);
                }
            }

            return ret;
        }

        /// <summary>
        /// 得到IVDS的公共设置,作为公共设置时供 质控UI公共设置调 该方法
        /// </summary>
        /// <param name="ivdSet"></param>
        /// <returns></returns>
        public ConsistencyIVDType GetConsistencyIVDsCommonType(ConsistencyGroupIVDInfoDto[] ivdSet)
        {
            // A null set yields None without calling the instrument service.
            if (null == ivdSet)
            {
                return ConsistencyIVDType.None;
            }

            return InstrumentService.Instance.GetConsistencyIVDsCommonType(ivdSet);
        }

        /// <summary>
        /// 得到所有支持的分析模式
        /// </summary>
        /// <param name="instrumentTypes"></param>
        /// <returns></returns>
        public List<string> GetAllAnalyseModes(InstrumentType[] instrumentTypes)
        {
            // A null array yields an empty list instead of calling the instrument service.
            if (null == instrumentTypes)
            {
                return new List<string>();
            }

            return InstrumentService.Instance.GetAllAnalyseModes(instrumentTypes);
        }
        #endregion

        #region IConsistencyGroupManagementApp Members
        /// <summary>
        /// 此质控组已有数据 否
        /// </summary>
        /// <param name="groupModel"></param>
        /// <returns></returns>
        public bool IsGroupExistsConsisData(ConsistencyGroupModel groupModel)
        {
            if (null == groupModel)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencyManagementApp.IsGroupExistsConsisData: null == groupModel");
                return false;
            }

            // An unknown group answers false, the same as a group with no related samples.
            IConsistencyGroup group = ConsistencyGroupAppHelper.QueryConsistencyGroup(groupModel.GroupIdentifier);

            if (null == group)
            {
                return false;
            }

            // Any related-sample count above zero counts as existing data.
            int count = group.GetRelatedSamplesCount();

            return count > 0;
        }

        /// <summary>
        /// 获取到的所有checked 分析仪 批号信息
        /// </summary>
        /// <returns></returns>
        public List<IVDInfo> GetConsistencyAnalyzersIvdsSet()
        {
            // A null analyzer list is logged and gives an empty set.
            List<IAnalyzer> analyzers = AnalyzerActivateService.Instance.Analyzers;

            if (null == analyzers)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencyManagementApp.GetAnalyzersIvdsSet:get analyzers fail.");
                return new List<IVDInfo>();
            }

            return ConsistencyGroupService.Instance.GetConsistencyAnalyzersIvdsSet(analyzers);
        }
        #endregion

        #region IConsistencySampleManageApp

        #region 异步归档相关
        /// <summary>
        /// // 异步归档
        /// </summary>
        /// <param name="groupLocation"></param>
        /// <param name="endDateTime"></param>
        public bool BeginArchiveAsync(ConsistencyGroupLoaction groupLocation, DateTime endDateTime)
        {
            // Rejects quickly, without building the worker, when a previous run has not yet been
            // ended.
            lock (this)
            {
                if (asyncArchiveResult != null)
                {
                    GenericLogger<TraceLogger>.RecordInfo(@"LabXpertServer.ConsistencyManagementApp.BeginArchiveAsync: Begin fail, archive running");
                    return false;
                }
            }

            // The worker captures the location and end time; BeginInvoke runs the archiver on a
            // thread-pool thread.
            Action worker = () => ConsistencyRepositoryArchiver.Instance.Archive(groupLocation, endDateTime);

            // Checked again because another caller may have started a run between the two locks;
            // only one of them can store its result.
            lock (this)
            {
                if (asyncArchiveResult != null)
                {
                    GenericLogger<TraceLogger>.RecordInfo(@"LabXpertServer.ConsistencyManagementApp.BeginArchiveAsync: Begin fail, archive running");
                    return false;
                }

                archiveDelegate = worker;
                if (archiveDelegate != null)
                {
                    // Started inside the lock, so the stored result and its delegate are always
                    // set together. Example: Begin returns true; a second Begin returns false,
                    // even after the run finishes; after EndArchiveAsync, a new Begin returns true
                    // again.
                    asyncArchiveResult = archiveDelegate.BeginInvoke(null, null);
                }
            }
            return true;
        }

        /// <summary>
        /// 是否完成异步归档
        /// </summary>
        /// <returns></returns>
        public bool IsAsyncArchiveCompleted()
        {
            lock (this)
            {
                // With nothing pending, whether never started or already ended, the archive counts
                // as completed.
                if (null == asyncArchiveResult)
                {
                    return true;
                }

                return asyncArchiveResult.IsCompleted;
            }
        }

        /// <summary>
        /// 结束异步归档
        /// </summary>
        /// <returns></returns>
        public bool EndArchiveAsync()
        {
            // The result is taken and cleared under the lock. EndInvoke is called afterwards, so
            // waiting for the archive does not block other lock(this) users such as
            // IsAsyncArchiveCompleted.
            IAsyncResult result = null;
            lock (this)
            {
                if (asyncArchiveResult != null)
                {
                    result = asyncArchiveResult;
                    asyncArchiveResult = null;
                }
            }

            if (result != null && archiveDelegate != null)
            {
                // Blocks until the archive finishes, and an exception thrown by the archiver is
                // rethrown here by EndInvoke. The method returns true whether or not anything was
                // pending.
                archiveDelegate.EndInvoke(result);
            }
            return true;
        }
        #endregion

        #region 开启删除 csv 线程

        /// <summary>
        /// // 异步删除文件
        /// </summary>
        /// <param name="groupLocation"></param>
        public bool BeginDeleteConsistencyRepositoryAsync(ConsistencyGroupLoaction groupLocation)
        {
            // Timing runs from this call until EndDeleteConsistencyRepository logs it.
            sw = new Stopwatch();

            sw.Start();

            lock (this)
            {
                if (asyncDeleteConsistencyRepositoryResult != null)
                {
                    GenericLogger<TraceLogger>.RecordInfo(@"LabXpertServer.ConsistencyManagementApp.BeginDeleteConsistencyRepositoryAsync: Begin fail, delete running");
                    return false;
                }
            }

            Action worker = () => ConsistencyRepositoryArchiver.Instance.DeleteRepository(groupLocation);

            // Same double check as BeginArchiveAsync: the first lock rejects early, and this one
            // guarantees that only one pending deletion result is stored.
            lock (this)
            {
                if (asyncDeleteConsistencyRepositoryResult != null)
                {
                    GenericLogger<TraceLogger>.RecordInfo(@"LabXpertServer.ConsistencyManagementApp.BeginDeleteConsistencyRepositoryAsync: Begin fail, delete running");
                    return false;
                }

                deleteConsistencyRepositoryDelegate = worker;
                if (deleteConsistencyRepositoryDelegate != null)
                {
                    asyncDeleteConsistencyRepositoryResult = deleteConsistencyRepositoryDelegate.BeginInvoke(null, null);
                }
            }
            return true;
        }

        /// <summary>
        /// 是否完成异步删除操作
        /// </summary>
        /// <returns></returns>
        public bool IsAsyncDeleteConsistencyRepositoryCompleted()
        {
            lock (this)
            {
                if (null == asyncDeleteConsistencyRepositoryResult)
                {
                    // With nothing pending, the deletion counts as completed.
                    return true;
                }

                return asyncDeleteConsistencyRepositoryResult.IsCompleted;
            }
        }

        /// <summary>
        /// Ends the pending repository deletion, if any, waiting for it outside the lock, and then
        /// logs the elapsed time. Returns true in every case; exceptions from the deletion are
        /// rethrown by EndInvoke.
        /// </summary>
        public bool EndDeleteConsistencyRepository()
        {
            IAsyncResult result = null;
            lock (this)
            {
                if (asyncDeleteConsistencyRepositoryResult != null)
                {
                    result = asyncDeleteConsistencyRepositoryResult;
                    asyncDeleteConsistencyRepositoryResult = null;
                }
            }

            if (result != null && deleteConsistencyRepositoryDelegate != null)
            {
                deleteConsistencyRepositoryDelegate.EndInvoke(result);
            }

            // The stopwatch is cleared after logging, so a second call without a new Begin logs
            // nothing.
            if (sw != null)
            {
                sw.Stop();

                GenericLogger<TraceLogger>.RecordInfo(@"LabXpertServer.ConsistencyManagementApp.EndDeleteConsistencyRepository: delete consistencyRepository over, sw is {0}ms", sw.ElapsedMilliseconds);
                sw = null;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Ends archive and repository deletion first, blocking until they finish, then stops event
        /// delivery, then waits for any export or sample deletion still pending. Those last two are
        /// only waited on, not ended, and their results are dropped.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            EndArchiveAsync();
            EndDeleteConsistencyRepository();

            UnRegisterEvent();

            IAsyncResult oldExportAR = null;
            IAsyncResult oldDeleteSampleAR = null;

            // Both results are taken and cleared under the lock, so later End calls see nothing
            // pending; the waits happen outside the lock.
            lock (this)
            {
                oldExportAR = exportAR;
                oldDeleteSampleAR = deleteSampleAR;

                exportAR = null;
                deleteSampleAR = null;
            }
            if (oldExportAR != null)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencySampleManageApp.Dispose: oldExportAR Error.");
                oldExportAR.AsyncWaitHandle.WaitOne();
            }

            if (oldDeleteSampleAR != null)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencySampleManageApp.Dispose: oldDeleteSampleAR Error.");
                oldDeleteSampleAR.AsyncWaitHandle.WaitOne();
            }
        }
        /// <summary>
        /// GetConsistencyFilterCondition
        /// </summary>
        /// <returns></returns>
        public ConsistencyFilterCondition GetConsistencyFilterConditon()
        {
            ConsistencyFilterCondition condition = null;

            lock (this)
            {
                // Returns a clone so callers cannot change the shared condition without going
                // through UpdateConsistencyFilterConditon.
                condition = (ConsistencyFilterCondition)consistencyModel.FilterCondition.Clone();
            }

            return condition;
        }

        /// <summary>
        /// SwitchConsistencyGroup
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public bool SwitchConsistencyGroup(ConsistencyFilterCondition condition)
        {
            // Rejects a missing condition or missing group info and leaves the current model
            // untouched.
            if (null == condition || null == condition.GroupInfo)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencySampleManageApp.SwitchConsistencyGroup: failed. condition is {0}, groupInfo is {1}", condition, null == condition ? null : condition.GroupInfo);
                return false;
            }

            ConsistencyGroupLoaction loaction = condition.GroupInfo.GroupLocation;
            // Querier chosen by the group location. When it or the group cannot be found, the
            // model is reset to an empty condition and collection, and the result of that reset
            // (true) is returned, so true does not mean the group was selected.
            IConsistencySamplesQuerier querier = ConsistencySamplesQuerier.GetQuerierInstance(loaction);

            if (null == querier)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencySampleManageApp.SwitchConsistencyGroup: querier is null.");
                return UpdateConsistencyModel(new ConsistencyFilterCondition(), new ConsistencySampleCollectionModel());
            }


            IConsistencyGroup group = querier.GroupRepository.Query(loaction.GroupIdentify);

            if (null == group)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencySampleManageApp.SwitchConsistencyGroup: group is null.");
                return UpdateConsistencyModel(new ConsistencyFilterCondition(), new ConsistencySampleCollectionModel());
            }

            // The group info is rebuilt from the stored group definition, replacing everything the
            // caller sent except the location. The caller's condition object itself then becomes
            // part of the model.
            ConsistencyGroupInfo info = new ConsistencyGroupInfo();
            info.GroupLocation = loaction;
            info.IvdInfos = ConvertGroupIvdInfoDto(group.GroupIvdInfos);
            info.ParamRangeInfos = group.GroupInControlParams;
            info.TargetType = group.TargetValueType;

            condition.GroupInfo = info;

            ConsistencySampleCollectionModel sampleCollectModel = new ConsistencySampleCollectionModel();

            // Samples are filled for the new condition in the current parameter units.
            // UpdateConsistencyModel then sets NeedFresh so the next poll tells the caller to
            // rebuild its view.
            sampleCollectModel.SampleModel = querier.FillConsitencySampleModels(condition, UnitContext.Instance.CurrentParamUnit);

            return UpdateConsistencyModel(condition, sampleCollectModel);
        }

        /// <summary>
        /// UpdateConsistencyFilterConditon
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public bool UpdateConsistencyFilterConditon(ConsistencyFilterCondition condition)
        {
            // Unlike SwitchConsistencyGroup, this keeps the caller's group info as sent and does
            // not reload the group; only the samples are queried again.
            if (null == condition || null == condition.GroupInfo)
            {
                return false;
            }

            ConsistencyGroupLoaction loaction = condition.GroupInfo.GroupLocation;
            IConsistencySamplesQuerier querier = ConsistencySamplesQuerier.GetQuerierInstance(loaction);

            if (null == querier)
            {
                return UpdateConsistencyModel(new ConsistencyFilterCondition(), new ConsistencySampleCollectionModel());
            }

            ConsistencySampleCollectionModel sampleCollectModel = new ConsistencySampleCollectionModel();
            sampleCollectModel.SampleModel = querier.FillConsitencySampleModels(condition, UnitContext.Instance.CurrentParamUnit);

            return UpdateConsistencyModel(condition, sampleCollectModel);
        }


        /// <summary>
        /// 根据指定的 起始和结束时间 查询质控项目 按时间升序排序。
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public List<ConsistencySampleDto> GetConsistencySampleDtos(DateTime start, DateTime end)
        {
            ConsistencyFilterCondition condition = null;

            lock (this)
            {
                // Works on a clone so the date range set below does not change the shared filter.
                condition = (ConsistencyFilterCondition)consistencyModel.FilterCondition.Clone();
            }

            condition.StartDate = start;
            condition.EndDate = end;


            ConsistencyGroupLoaction loaction = condition.GroupInfo.GroupLocation;
            IConsistencySamplesQuerier querier = ConsistencySamplesQuerier.GetQuerierInstance(loaction);

            if (null == querier)
            {
                return new List<ConsistencySampleDto>();
            }

            // Fetches the sample ids in the range first, then converts them to DTOs in the current
            // parameter units.
            List<string> sampleIds = querier.QueryConsitencySamples(loaction, start, end);

            return querier.QueryConsitencySampleDto(loaction, sampleIds, UnitContext.Instance.CurrentParamUnit);
        }
        #endregion

        #region 异步删除选中的样本接口
        /// <summary>
        /// 异步删除样本
        /// </summary>
        /// <param name="loaction"></param>
        /// <param name="sampleIds"></param>
        /// <returns></returns>
        public bool BeginAsyncDeleteSample(ConsistencyGroupLoaction loaction, List<string> sampleIds)
        {
            bool ret = false;

            try
            {
                lock (this)
                {
                    // Only one sample deletion may be pending; a second call before
                    // EndAsyncDeleteSample returns false.
                    if (deleteSampleAR != null)
                    {
                        return false;
                    }

                    Func<ConsistencyGroupLoaction, List<string>, bool> worker = this.DeleteConsistencySample;

                    // DeleteConsistencySample runs on a thread-pool thread with the given location
                    // and the caller's list object.
                    this.deleteSampleAR = worker.BeginInvoke(loaction, sampleIds, null, null);

                    ret = true;

                    return ret;
                }
            }
            finally
            {
                // The finally block runs after the lock is released and logs only when the call
                // was refused.
                GenericLogger<TraceLogger>.RecordInfoIf(!ret, @"ConsistencySampleManageApp.BeginAsyncDeleteSample:fail, loaction is {0}.", loaction.GroupName);
            }
        }

        /// <summary>
        /// 是否完成异步删除
        /// </summary>
        /// <returns></returns>
        public bool IsAsyncDeleteSample()
        {
            lock (this)
            {
                // With nothing pending, the deletion counts as completed.
                if (deleteSampleAR == null)
                {
                    return true;
                }

                return deleteSampleAR.IsCompleted;
            }
        }

        public bool EndAsyncDeleteSample()
        {
            IAsyncResult oldAR = null;
            lock (this)
            {
                if (deleteSampleAR == null)
                {
                    // False here means nothing was pending, which callers cannot tell apart from a
                    // failed deletion.
                    return false;
                }

                oldAR = deleteSampleAR;
                deleteSampleAR = null;
            }

            // Delegate BeginInvoke returns an AsyncResult whose AsyncDelegate is the worker that
            // started the call. EndInvoke on that worker waits, then returns
            // DeleteConsistencySample's bool or rethrows its exception.
            AsyncResult parameters = (AsyncResult)oldAR;

            Func<ConsistencyGroupLoaction, List<string>, bool> worker = (Func<ConsistencyGroupLoaction, List<string>, bool>)parameters.AsyncDelegate;
            return worker.EndInvoke(oldAR);
        }

        #endregion

        #region 同步查询及更新 sample、
        /// <summary>
        /// 查询指定的样本ID对应的质控组中 所有测试的质控统计信息。
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public ConsistencySampleDetailDto FindConsistencySampleDetail(ConsistencyGroupLoaction loaction, string identifier)
        {
            // Each missing link (empty id, querier, group, related sample, stored sample or test
            // list) is logged and gives null. The sample must be related to the group in the given
            // location.
            if (string.IsNullOrEmpty(identifier))
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencySampleManageApp.FindConsistencySampleDetail: failed, identifier is null.");
                return null;
            }

            IConsistencySamplesQuerier querier = ConsistencySamplesQuerier.GetQuerierInstance(loaction);

            if (null == querier)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencySampleManageApp.FindConsistencySampleDetail: failed, querier is null.");
                return null;
            }

            IConsistencyGroup group = querier.GroupRepository.Query(loaction.GroupIdentify);
            if (null == group)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencySampleManageApp.FindConsistencySampleDetail: failed, group is null.");
                return null;
            }

            ConsistencyGroupRelatedSample relatedSample = group.GetGroupRelatedSample(identifier);
            if (null == relatedSample)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencySampleManageApp.FindConsistencySampleDetail: failed, relatedSample is null.");
                return null;
            }

            IConsistencySample sample = querier.SampleRepository.Query(identifier);
            if (sample == null)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencySampleManageApp.FindConsistencySampleDetail: failed, sample is null.");
                return null;
            }

            List<IConsistencyTest> tests = sample.Tests;
            if (null == tests)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencySampleManageApp.FindConsistencySampleDetail: failed, tests is null.");
                return null;
            }

            ConsistencySampleDetailDto detail = new ConsistencySampleDetailDto();

            detail.SampleIdentifier = sample.Identifier;

            List<ConsistencyDetailTestInfo> testInfos = new List<ConsistencyDetailTestInfo>();
            foreach (IConsistencyTest test in tests)
            {
                ConsistencyDetailTestInfo info = new ConsistencyDetailTestInfo();
                info.Identifier = test.Identifier;
                AnalyseInfoBase analyInfo = test.AnalyseInfo;

                // Tests without an analysis time are left out of the detail.
                if (null == analyInfo.AnalyseTime)
                {
                    continue;
                }

                info.AnalysisTime = analyInfo.AnalyseTime.Value;
                info.InstrumentSerial = analyInfo.InstrumentSerialNo;
                info.SampleID = test.SampleID;

                ConsistencyTestSummary testSummary = relatedSample.GetConsistencyTestSummary(test.Identifier);
                // A test is selected when the group has a summary for it whose state is anything
                // but NoSelect; having no summary means not selected.
                info.IsSelect = null != testSummary && testSummary.SelectedState != TestSeclectState.NoSelect;

                info.AnalyseModeText = analyInfo.AnalyseMode;
                info.TubePosition = analyInfo.TubePosition;
                info.AllGraphics = test.AllCacheGraphics;
                // Graph data types are looked up for this test's instrument type and the report
                // type derived from the test type; Parameters is left as an empty list.
                info.GraphDataTypes = InstrumentService.Instance.GetGraphDataTypes(new List<InstrumentType>() { analyInfo.InstrumentType }, new List<ReportType>() { ReportTypeHelper.GetReport(test.Type) });
                info.Parameters = new List<ParamModel>();
                info.FlagAlarms = InstrumentService.Instance.GetAlarms(test.FlagAlarms, analyInfo.InstrumentType, CellSeriesType.None);
                info.QFlags = InstrumentService.Instance.GetQFlags(test.FlagAlarms, analyInfo.InstrumentType);
                testInfos.Add(info);
            }
            detail.TestInfos = testInfos;
            return detail;
        }

        /// <summary>
        /// 更新 指定ID 的样本。
        /// </summary>
        /// <param name="identifier">需要被更新的样本ID</param>
        /// <param name="deletedTestIds">需要删除的测试的ID列表</param>
        public bool UpdateConsistencySample(ConsistencyGroupLoaction loaction, string identifier, List<string> deletedTestIds, List<ConsistencyTestSummary> tests)
        {
            // Only a master location may be changed; other locations are refused before anything
            // is read.
            if (loaction.IsMasterLoaction == false)
            {
                return false;
            }

            //1. 删除或设置  样本
            if (null == tests || tests.Count <= 0)
            {
                // An empty test summary list is refused with a log entry rather than treated as a
                // request to clear the sample.
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencySampleManageApp.UpdateConsistencySample: failed, need delete sample, id is {0}.", identifier);
                return false;
            }

            //2.更新 related sample
            IConsistencyGroupRepository groupRepository = ConsistencySamplesQuerier.MasterInstance.GroupRepository;
            // The group is read from the master querier's repository.
            IConsistencyGroup group = groupRepository.Query(loaction.GroupIdentify);

            ConsistencyGroupRelatedSample relatedSample = group.GetGroupRelatedSample(identifier);
            if (null == relatedSample)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencySampleManageApp.UpdateConsistencySample: failed, relatedSample is null, id is {0}, group is {1}.", identifier, loaction.GroupName);
                return false;
            }

            // The caller's summaries replace the related sample's whole list before the group
            // service applies them and the group is stored.
            relatedSample.RelatedTestSummarys = tests;

            if (!ConsistencyGroupService.Instance.UpdateRelatedSample(group, relatedSample))
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencySampleManageApp.UpdateConsistencySample: update failed, id is {0}, group is {1}.", identifier, loaction.GroupName);
                return false;
            }

            // The group is persisted before any test is deleted. If a later step for the sample
            // fails, false is returned while the stored group already holds the new summaries.
            if (!groupRepository.Update(group, ConsistencyOperateType.UpdateSetting))
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencySampleManageApp.UpdateConsistencySample: group failed, id is {0}, group is {1}.", identifier, loaction.GroupName);
                return false;
            }


            //3.更新 sample 的 test
            if (deletedTestIds != null && deletedTestIds.Count > 0)
            {
                // Tests are removed only when ids are given. The sample comes from the repository
                // factory rather than the master querier, and it must be stored again after
                // RemoveTests.
                IConsistencySampleRepository sampleRep = (IConsistencySampleRepository)RepositoryFactory.GetRepository(typeof(IConsistencySample));

                IConsistencySample sample = sampleRep.Query(identifier);
                if (null == sample)
                {
                    return false;
                }

                List<IConsistencyTest> toDeletedTests = sample.GetRelatedTests(deletedTestIds);

                if (!sample.RemoveTests(toDeletedTests))
                {
                    return false;
                }

                if (!sampleRep.Update(sample))
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region 异步到导出相关
        /// <summary>
        /// 开始 异步的 导出操作
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public bool BeginAsyncExport(DateTime start, DateTime end)
        {
            bool ret = false;

            try
            {
                lock (this)
                {
                    // Only one export may be pending until EndAsyncExport takes it.
                    if (exportAR != null)
                    {
                        return false;
                    }

                    // The export works on a clone taken under the lock, so switching the group
                    // later does not affect a running export.
                    ConsistencyFilterCondition condition = (ConsistencyFilterCondition)consistencyModel.FilterCondition.Clone();

                    Func<DateTime, DateTime, ConsistencyFilterCondition, string> worker = ExportConsistencyData;

                    // ExportConsistencyData runs on a thread-pool thread, and EndAsyncExport
                    // returns its string result.
                    this.exportAR = worker.BeginInvoke(start, end, condition, null, null);

                    ret = true;

                    return ret;
                }
            }
            finally
            {
                // Logged only when the call was refused.
                if (!ret)
                {
                    GenericLogger<TraceLogger>.RecordInfo(@"ConsistencySampleManageApp.BeginExport:fail, start is {0}, end is {1}", start, end);
                }
            }
        }

        /// <summary>
        /// 判断是否已经 完成 异步的 导出操作
        /// </summary>
        /// <returns></returns>
        public bool IsAsyncExporCompleted()
        {
            // The reference is read under the lock and checked outside it; no pending export
            // counts as completed.
            IAsyncResult oldAR = null;
            lock (this)
            {
                oldAR = exportAR;
            }

            if (oldAR == null)
            {
                return true;
            }

            return oldAR.IsCompleted;
        }

        /// <summary>
        /// 结束导出
        /// </summary>
        /// <returns></returns>
        public string EndAsyncExport()
        {
            IAsyncResult oldAR = null;
            lock (this)
            {
                // An empty string means nothing was pending, the same value the export itself
                // returns when it has nothing to export.
                if (exportAR == null)
                {
                    return string.Empty;
                }

                oldAR = exportAR;
                exportAR = null;
            }

            // As in EndAsyncDeleteSample, the worker is recovered from the AsyncResult and
            // EndInvoke waits for the export.
            AsyncResult parameters = (AsyncResult)oldAR;

            Func<DateTime, DateTime, ConsistencyFilterCondition, string> worker = (Func<DateTime, DateTime, ConsistencyFilterCondition, string>)parameters.AsyncDelegate;
            return worker.EndInvoke(oldAR);
        }
        #endregion

        /// <summary>
        /// 查询样本
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public List<ConsistencySampleDto> QueryBatchConsistencySample(List<string> ids)
        {
            ConsistencyGroupLoaction loaction = ConsistencyGroupLoaction.Empty;

            lock (this)
            {
                // Only the location is read under the lock; the query then runs outside it for the
                // given ids, in the current units.
                ConsistencyFilterCondition condition = this.consistencyModel.FilterCondition;
                loaction = condition.GroupInfo.GroupLocation;
            }

            IConsistencySamplesQuerier querier = ConsistencySamplesQuerier.GetQuerierInstance(loaction);

            if (null == querier)
            {
                return new List<ConsistencySampleDto>();
            }

            return querier.QueryConsitencySampleDto(loaction, ids, UnitContext.Instance.CurrentParamUnit);
        }


        /// <summary>
        /// 刷新当前质控组数据
        /// </summary>
        public ConsistencyModel RefreshCurrentConsistencyModel()
        {
            ConsistencyModel model = null;
            lock (this)
            {
                // Both parts are cloned so the caller gets a snapshot. Clearing freshState here is
                // the acknowledgement that stops PollConsistencyCollectionData from reporting
                // ForceFreshAll or NeedFresh again; for example, after a sample event sets
                // NeedFresh, every poll returns NeedFresh until this runs.
                model = new ConsistencyModel((ConsistencyFilterCondition)consistencyModel.FilterCondition.Clone(), (ConsistencySampleCollectionModel)consistencyModel.SampleCollectionModel.Clone());
                this.freshState = ConsistencyFreshState.False;
            }

            return model;
        }

        /// <summary>
        /// 查询系统中定义的质控组信息
        /// </summary>
        /// <returns></returns>
        public List<ConsistencyGroupLoaction> GetConsistencyGroups()
        {
            // Group locations always come from the master querier.
            return ConsistencySamplesQuerier.MasterInstance.QueryAllGroupLoaction();
        }

        /// <summary>
        /// 轮询
        /// </summary>
        /// <returns></returns>
        public ConsistencyPollResult PollConsistencyCollectionData()
        {
            // 刷新模型
            // 为减少锁的扩散，直接拷贝数据供调用者处理
            ConsistencyPollResult ret = new ConsistencyPollResult() { State = ConsistencyFreshState.False };

            ConsistencySampleCollectionModel sampleCollectModel = null;
            ConsistencyGroupInfo loaction = null;
            Dictionary<string, List<string>> dirtySampleCopy = null;

            lock (this)
            {
                // ForceFreshAll wins over NeedFresh. Both return early without consuming
                // AddSamples, so pending additions stay queued until
                // RefreshCurrentConsistencyModel clears the flags.
                if (ConsistencyFreshState.ForceFreshAll == (freshState & ConsistencyFreshState.ForceFreshAll))
                {
                    // 应用层将切换质控组信息，应用层处理后直接返回，由应用层重新构建质控组模型
                    ret.State = ConsistencyFreshState.ForceFreshAll;
                    return ret;
                }
                else if (ConsistencyFreshState.NeedFresh == (freshState & ConsistencyFreshState.NeedFresh))
                {
                    // 应用层应该刷新静态界面，包括模式年龄过滤器UI信息，图形，结果显示。
                    ret.State = ConsistencyFreshState.NeedFresh;
                    return ret;
                }

                // The collection is copied and the shared AddSamples list cleared within the same
                // lock, so each added sample id is reported by one poll only.
                sampleCollectModel = new ConsistencySampleCollectionModel(this.consistencyModel.SampleCollectionModel);
                // 清空添加个数集合
                this.consistencyModel.SampleCollectionModel.AddSamples.Clear();

                loaction = (ConsistencyGroupInfo)this.consistencyModel.FilterCondition.GroupInfo.Clone();

                // The dictionary is copied under the lock. Dirty ids are only inspected here, not
                // consumed; ObtainConsistencyDirtySamples removes them.
                dirtySampleCopy = new Dictionary<string, List<string>>(dirtySamples);
            }

            // 修改质控选中结果的
            string groupId = loaction.GroupLocation.GroupIdentify;
            // Example: AddSamples holds S1 and the current group has dirty id S2. The result
            // combines False with ForceFresh and True, and its AddSamples is [S1].
            if (dirtySampleCopy.ContainsKey(groupId) && dirtySampleCopy[groupId].Count > 0)
            {
                ret.State |= ConsistencyFreshState.ForceFresh;
            }

            // 添加质控的 样本集
            List<string> addSamples = sampleCollectModel.AddSamples;
            if (addSamples.Count > 0)
            {
                ret.State |= ConsistencyFreshState.True;
                ret.AddSamples = addSamples;
            }
            return ret;
        }

        /// <summary>
        /// 获取当前组的脏数据
        /// </summary>
        /// <returns></returns>
        public List<string> ObtainConsistencyDirtySamples()
        {
            lock (this)
            {
                // Returns only the current group's dirty ids and empties that list; entries of
                // other groups stay. The ids come back in a new list, so the caller never holds
                // the shared one.
                ConsistencyGroupInfo info = this.consistencyModel.FilterCondition.GroupInfo;
                string id = info.GroupLocation.GroupIdentify;
                if (dirtySamples.ContainsKey(
                    id) && dirtySamples[id].Count > 0)
                {
                    List<string> sampleIds = new List<string>(dirtySamples[id]);
                    dirtySamples[id].Clear();
                    return sampleIds;
                }
            }
            return new List<string>();
        }


        /// <summary>
        /// Runs as the BeginAsyncDeleteSample worker. An empty or null id list succeeds without
        /// touching storage.
        /// </summary>
        private bool DeleteConsistencySample(ConsistencyGroupLoaction loaction, List<string> sampleIds)
        {
            if (sampleIds == null || sampleIds.Count <= 0)
            {
                return true;
            }

            //更新 质控组
            IConsistencyGroupRepository groupRepository = ConsistencySamplesQuerier.MasterInstance.GroupRepository;
            // The group is read from the master repository, and its related-sample records for the
            // ids supply the creation dates used in the log.
            IConsistencyGroup group = groupRepository.Query(loaction.GroupIdentify);

            List<ConsistencyGroupRelatedSample> relatedSamples = group.GetGroupRelatedSamples(sampleIds);
            // Minimum and maximum creation times are taken before the samples are unmounted, to
            // give the date range shown in the user log.
            DateTime minCreateTime = relatedSamples.Min(p => p.SampleCreateTime);
            DateTime maxCreateTime = relatedSamples.Max(p => p.SampleCreateTime);

            //务必保证 relatedSample 的id 与 tests 内部csv文件名的id 匹配上。
            if (!ConsistencyGroupService.Instance.UmountRelatedSamples(group, relatedSamples))
            {
                return false;
            }

            // The group is detached from the samples and stored before the sample files are
            // deleted. If the file deletion then fails, the stored group no longer lists those
            // samples.
            if (!groupRepository.Update(group, ConsistencyOperateType.UpdateSetting))
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencySampleManageApp.DeleteConsistencySample: update group failed. groupid is {0}, groupReps is {1}.", group.Identifier, groupRepository);
                return false;
            }

            //更新 组织的文件
            IConsistencySampleRepository sampleRepository = (IConsistencySampleRepository)RepositoryFactory.GetRepository(typeof(IConsistencySample));
            // A missing repository and a failed deletion are treated alike.
            if (sampleRepository == null || !sampleRepository.DeleteSamples(sampleIds))
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencySampleManageApp.DeleteConsistencySample: failed");
                return false;
            }

            string resName = ResManager.GetStrOrId("IDS_CONSISTENCY_DELETE_SAMPLE");
            //Delete successfully! Name:test1 Delete data from: 2012-2-4 --2013-6-9 Delete samples count:10";
            string resDetail = string.Format(ResManager.GetStrOrId("IDS_CONSISTENCY_DELETE_SAMPLE_CONTENT"),
                loaction.GroupName, minCreateTime.ToShortDateString(), maxCreateTime.ToShortDateString(), relatedSamples.Count);
            // The user log records the group name, the creation date range and the number of
            // related samples found, which can differ from the number of ids requested.
            UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), LogType.OtherLog, resName, resDetail, LogHelper.GetAccessLevel(Context));

            return true;
        }

        /// <summary>
        /// 导出质量控制数据
        /// </summary>
        /// <param name="start">开始时间</param>
        /// <param name="end">结束时间</param>
        /// <param name="condition">过滤条件</param>
        /// <returns>错误信息</returns>
        static string ExportConsistencyData(DateTime start, DateTime end, ConsistencyFilterCondition condition)
        {
            // Static, so it uses only its arguments. The condition is the clone made by
            // BeginAsyncExport, so setting the dates here does not reach the shared model.
            condition.StartDate = start;
            condition.EndDate = end;
            ConsistencyGroupInfo info = condition.GroupInfo;
            // Missing group info, a missing querier and an empty list of controlled parameters all
            // return an empty string and export nothing.
            if (null == info)
            {
                return string.Empty;
            }
            ConsistencyGroupLoaction loaction = info.GroupLocation;
            IConsistencySamplesQuerier querier = ConsistencySamplesQuerier.GetQuerierInstance(loaction);
            if (null == querier)
            {
                return string.Empty;
            }

            List<string> sampleIds = querier.QueryConsitencySamples(loaction, start, end);

            List<string> controledParamNames = info.ParamRangeInfos.Select(p => p.ParamName).ToList();

            if (controledParamNames.Count <= 0)
            {
                return string.Empty;
            }

            Dictionary<string, string> controlParamUnits = new Dictionary<string, string>();
            Dictionary<string, UnitConvertInfo> controlUnitsConvertInfos = new Dictionary<string, UnitConvertInfo>();
            // Only controlled parameters that have a current unit get a unit entry and a
            // conversion entry; the others stay in the name list without either.
            foreach (var name in controledParamNames)
            {
                if (UnitContext.Instance.CurrentParamUnit.ContainsKey(name))
                {
                    string unit = UnitContext.Instance.CurrentParamUnit[name];
                    controlParamUnits.Add(name, unit);
                    controlUnitsConvertInfos.Add(name, UnitConvertInfoCollection.Instance.GetConvertInfo(name, unit));
                }
            }

            // Sample DTOs are queried with the units of the controlled parameters only, then
            // handed to the exporter together with the target type and IVD infos; the exporter's
            // string becomes the result.
            List<ConsistencySampleDto> sampleDtos = querier.QueryConsitencySampleDto(loaction, sampleIds, controlParamUnits);

            return ConsistencyExporter.ExportResults(sampleDtos, controledParamNames, info.TargetType, info.IvdInfos, controlUnitsConvertInfos);
        }

        private bool UpdateConsistencyModel(ConsistencyFilterCondition condition, ConsistencySampleCollectionModel sampleCollectModel)
        {
            // Null arguments leave the model unchanged and return false.
            if (null == condition || null == sampleCollectModel)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"ConsistencySampleManageApp.UpdateConsistencyModel: failed, condition is {0}, sampleCollectModel is {1}", condition, sampleCollectModel);
                return false;
            }

            lock (this)
            {
                // A new model object replaces the old one, so clones handed out earlier are
                // unaffected; NeedFresh tells the next poll to rebuild.
                consistencyModel = new ConsistencyModel(condition, sampleCollectModel);
                freshState |= ConsistencyFreshState.NeedFresh;
            }

            return true;
        }
        /// <summary>
        /// 增加tests
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="relatedSample"></param>
        private void HandleRelatedSampleAdded(string groupId, ConsistencyGroupRelatedSample relatedSample)
        {
            // Events with no group id or no sample are ignored.
            if (string.IsNullOrEmpty(groupId) || null == relatedSample)
            {
                return;
            }

            lock (this)
            {
                ConsistencyFilterCondition condition = consistencyModel.FilterCondition;
                ConsistencyGroupLoaction loaction = condition.GroupInfo.GroupLocation;

                // Events for groups other than the selected one are dropped here; the repository
                // is then read outside the lock.
                if (groupId != loaction.GroupIdentify)
                {
                    return;
                }
            }

            string sampleId = relatedSample.SampleIdentifier;

            IConsistencySamplesQuerier master = ConsistencySamplesQuerier.MasterInstance;

            IConsistencySampleRepository repository = master.SampleRepository;
            IConsistencySample sample = repository.Query(sampleId);

            if (null == sample)
            {
                return;
            }

            ConsistencySampleModel sampleModel = new ConsistencySampleModel();
            sampleModel.SampleIdentifier = sampleId;
            sampleModel.CreateTime = sample.CreateTime;

            // Test models are grouped by instrument serial through GetSampleTestModel.
            sampleModel.TestModels = GetSampleTestModel(sample);

            Dictionary<string, string> unitMap = UnitContext.Instance.CurrentParamUnit;
            lock (this)
            {
                ConsistencyFilterCondition condition = consistencyModel.FilterCondition;
                // The filter check uses the condition as it stands when this second lock is taken;
                // samples that do not match are not added.
                if (!master.IsConformConsistencyCondition(sample, relatedSample, condition, unitMap))
                {
                    return;
                }

                ConsistencySampleCollectionModel sampleCollectModel = consistencyModel.SampleCollectionModel;

                // NeedFresh is set only for an insertion inside the list; an appended sample is
                // reported through AddSamples instead.
                if (TryInsertSampleCollectionModel(sampleCollectModel, sampleModel))
                {
                    freshState |= ConsistencyFreshState.NeedFresh;
                }
            }
        }

        /// <summary>
        /// 尝试插入; 如果不存在; 则会直接添加元素; 否则添加到列表最后。
        /// </summary>
        /// <param name="model"></param>
        /// <param name="sampleModel"></param>
        /// <returns></returns>
        private static bool TryInsertSampleCollectionModel(ConsistencySampleCollectionModel model, ConsistencySampleModel sampleModel)
        {
            // Finds the index of the last sample created strictly earlier than the new one. With
            // creation times [1, 3, 5]: time 6 gives index 2, the last position, so it is
            // appended, queued in AddSamples and false is returned. Time 4 gives 1 and inserts at
            // 2; time 0 gives -1 and inserts at 0; time 5 gives 1 and goes before the existing 5.
            // Inserts return true.
            int index = model.SampleModel.FindLastIndex(p => p.CreateTime < sampleModel.CreateTime);
            // An empty list is always appended to, and that sample is also queued in AddSamples.
            if (model.SampleModel.Count == 0 || index == model.SampleModel.Count - 1)
            {
                model.SampleModel.Add(sampleModel);
                model.AddSamples.Add(sampleModel.SampleIdentifier);
                return false;
            }
            model.SampleModel.Insert(index + 1, sampleModel);
            return true;
        }

        private static List<ConsistencyTestModel> GetSampleTestModel(IConsistencySample sample)
        {
            // A null sample or null test list gives an empty list.
            if (null == sample)
            {
                return new List<ConsistencyTestModel>();
            }

            List<IConsistencyTest> tests = sample.Tests;
            if (null == tests)
            {
                return new List<ConsistencyTestModel>();
            }

            List<ConsistencyTestModel> testModels = new List<ConsistencyTestModel>();

            foreach (IConsistencyTest test in tests)
            {
                string serial = test.AnalyseInfo.InstrumentSerialNo;
                // Groups tests by instrument serial in first-seen order. Tests A (serial X), B (Y)
                // and C (X) give a model for X, created with A and then given C, followed by a
                // model for Y created with B.
                ConsistencyTestModel testModel = testModels.FirstOrDefault(p => p.InstrumentSerialNo == serial);

                if (testModel == null)
                {
                    testModel = new ConsistencyTestModel(serial, test.Identifier);
                    testModels.Add(testModel);
                }
                else
                {
                    testModel.TestIds.Add(test.Identifier);
                }
            }
            return testModels;
        }
        private void HandleSampleUpdated(string groupId, ConsistencyGroupRelatedSample relatedSample)
        {
            // Events with no group id or no sample are ignored.
            if (string.IsNullOrEmpty(groupId) || null == relatedSample)
            {
                return;
            }

            // 获取sample
            string sampleId = relatedSample.SampleIdentifier;
            IConsistencySamplesQuerier master = ConsistencySamplesQuerier.MasterInstance;
            IConsistencySampleRepository repository = master.SampleRepository;
            // The sample is read and its test models built before locking, so repository access
            // does not hold lock(this).
            IConsistencySample sample = repository.Query(sampleId);

            if (null == sample)
            {
                return;
            }

            List<ConsistencyTestModel> testModels = GetSampleTestModel(sample);
            ConsistencyFilterCondition condition = null;
            ConsistencyGroupLoaction loaction = null;
            ConsistencySampleCollectionModel sampleCollectModel = null;
            Dictionary<string, string> unitMap = UnitContext.Instance.CurrentParamUnit;

            bool isConformCon;
            lock (this)
            {
                // 直接更新质控组中的数据缓存
                condition = consistencyModel.FilterCondition;
                sampleCollectModel = consistencyModel.SampleCollectionModel;
                // The id is marked dirty for its group before the group check, so updates to
                // groups that are not selected are recorded too, each id only once.
                if (!dirtySamples.ContainsKey(groupId))
                {
                    dirtySamples[groupId] = new List<string>();
                }

                if (!dirtySamples[groupId].Contains(sampleId))
                {
                    dirtySamples[groupId].Add(relatedSample.SampleIdentifier);
                }

                loaction = condition.GroupInfo.GroupLocation;
                // Only the selected group's collection is changed; the filter check and the update
                // run inside the same lock.
                if (groupId != loaction.GroupIdentify)
                {
                    return;
                }

                // 判断数据是否符合质控条件。
                isConformCon = master.IsConformConsistencyCondition(sample, relatedSample, condition, unitMap);
                // 尝试更新
                if (TryUpdateSampleCollectionModel(sampleCollectModel, sampleId, relatedSample.SampleCreateTime, isConformCon, testModels))
                {
                    freshState |= ConsistencyFreshState.NeedFresh;
                }
            }
        }

        /// <summary>
        /// Combines whether the sample matches the filter with whether it is already in the
        /// collection. Not matching and absent changes nothing; matching and present only replaces
        /// its test models; not matching and present removes it and returns true; matching and
        /// absent inserts it in creation-time order through TryInsertSampleCollectionModel.
        /// Replaced test models reach callers through the dirty id list, not the return value.
        /// </summary>
        private bool TryUpdateSampleCollectionModel(ConsistencySampleCollectionModel model,
            string sampleIdentifier, DateTime createTime, bool isConformConditon, List<ConsistencyTestModel> testModels)
        {
            // 已存在的模型
            ConsistencySampleModel alreadyExistedModel = model.SampleModel.FirstOrDefault(p => p.SampleIdentifier == sampleIdentifier);

            if (!isConformConditon && null == alreadyExistedModel)
            {
                return false;
            }

            if (isConformConditon && null != alreadyExistedModel)
            {
                alreadyExistedModel.TestModels = testModels;
                return false;
            }

            if (!isConformConditon && null != alreadyExistedModel)
            {
                model.SampleModel.RemoveAll(p => p.SampleIdentifier == sampleIdentifier);
                return true;
            }

            alreadyExistedModel = new ConsistencySampleModel(sampleIdentifier, createTime);
            alreadyExistedModel.TestModels = testModels;
            return TryInsertSampleCollectionModel(model, alreadyExistedModel);
        }
        private void HandleSampleDeleted(string groupId, List<ConsistencyGroupRelatedSample> relatedSamples)
        {
            // Null or empty lists are ignored.
            if (relatedSamples == null || relatedSamples.Count <= 0)
            {
                return;
            }

            ConsistencyFilterCondition condition = null;
            ConsistencySampleCollectionModel sampleCollectModel = null;
            lock (this)
            {
                condition = consistencyModel.FilterCondition;
                sampleCollectModel = consistencyModel.SampleCollectionModel;
                ConsistencyGroupLoaction loaction = condition.GroupInfo.GroupLocation;
                // Only the selected group is changed. NeedFresh is set even when none of the ids
                // were in the collection.
                if (loaction.GroupIdentify != groupId)
                {
                    return;
                }

                foreach (ConsistencyGroupRelatedSample relatedSample in relatedSamples)
                {
                    sampleCollectModel.SampleModel.RemoveAll(p => p.SampleIdentifier == relatedSample.SampleIdentifier);
                }
                freshState |= ConsistencyFreshState.NeedFresh;
            }
        }

        #region RegisterEvent
        private void RegisterEvent()
        {
            // Paired with UnRegisterEvent, which Dispose calls. The handlers run on the thread
            // that raises the events, which is why each one takes lock(this) before touching the
            // model.
            ConsistencyGroupService.Instance.GroupRelatedSampleChanged += OnGroupRelatedSampleChanged;
            ConsistencyGroupService.Instance.ConsitencyGroupSetInfoChanged += OnRepositoryGroupUpdated;
        }

        /// <summary>
        /// Removes the same instance-method handlers that RegisterEvent added, so the singleton
        /// service stops calling this object.
        /// </summary>
        private void UnRegisterEvent()
        {
            ConsistencyGroupService.Instance.GroupRelatedSampleChanged -= OnGroupRelatedSampleChanged;
            ConsistencyGroupService.Instance.ConsitencyGroupSetInfoChanged -= OnRepositoryGroupUpdated;
        }

        /// <summary>
        /// Events without a group are ignored. For additions and updates only the first sample in
        /// args.Samples is handled, while deletions pass the whole list; other change types fall
        /// through the switch with no effect.
        /// </summary>
        private void OnGroupRelatedSampleChanged(object sender, GroupRelatedSampleEventArgs args)
        {
            if (null == args || null == args.Group)
            {
                return;
            }

            IConsistencyGroup group = args.Group;
            GroupRelatedSampleChangedType type = args.ChangedType;

            switch (type)
            {
                case GroupRelatedSampleChangedType.SampleAdded:
                    HandleRelatedSampleAdded(group.Identifier, args.Samples.First());
                    break;
                case GroupRelatedSampleChangedType.SampleUpdated:
                    HandleSampleUpdated(group.Identifier, args.Samples.First());
                    break;
                case GroupRelatedSampleChangedType.SampleDeleted:
                    HandleSampleDeleted(group.Identifier, args.Samples);
                    break;
            }
        }


        /// <summary>
        /// 质控组定义被更新。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRepositoryGroupUpdated(object sender, ConsistencyGroupEventArgs e)
        {
            // Builds group info from the new definition, with a location holding the group's id
            // and name.
            string identifier = e.Identifier;
            IConsistencyGroup groupDefine = e.Group;
            ConsistencyGroupInfo info = new ConsistencyGroupInfo();
            ConsistencyGroupLoaction loaction = ConsistencyGroupLoaction.Empty;
            loaction.GroupIdentify = identifier;
            loaction.GroupName = groupDefine.GroupName;
            info.GroupLocation = loaction;
            info.IvdInfos = ConvertGroupIvdInfoDto(groupDefine.GroupIvdInfos);
            info.ParamRangeInfos = groupDefine.GroupInControlParams;
            info.TargetType = groupDefine.TargetValueType;

            lock (this)
            {
                ConsistencyGroupLoaction currGroupLocation = consistencyModel.FilterCondition.GroupInfo.GroupLocation;
                // Only the selected group's info is replaced, but ForceFreshAll is set for any
                // group change, so polls report ForceFreshAll until RefreshCurrentConsistencyModel
                // clears it.
                if (identifier == currGroupLocation.GroupIdentify)
                {
                    // 更新当前组模型
                    consistencyModel.FilterCondition.GroupInfo = info;
                }

                freshState |= ConsistencyFreshState.ForceFreshAll;
            }
        }


        #endregion

        /// <summary>
        /// Converts each stored IVD entry to display info, with the instrument name looked up by
        /// serial. Target IVDs go to the front and the others keep their order: [A, T, B] with T
        /// the target gives [T, A, B], and with several targets the last one processed ends up
        /// first.
        /// </summary>
        private static List<ConsistencyGroupInstrumentInfo> ConvertGroupIvdInfoDto(List<ConsistencyGroupIVDInfo> groupIvdInfos)
        {
            List<ConsistencyGroupInstrumentInfo> instrumentInfos = new List<ConsistencyGroupInstrumentInfo>();
            foreach (ConsistencyGroupIVDInfo info in groupIvdInfos)
            {
                ConsistencyGroupInstrumentInfo dInfo = new ConsistencyGroupInstrumentInfo();
                dInfo.SerialNo = info.SerialNo;
                dInfo.Name = ApplicationsHelper.GetInstrumentName(info.SerialNo);
                dInfo.IsTargetIvd = info.IsTargetIvd;
                if (info.IsTargetIvd)
                {
                    instrumentInfos.Insert(0, dInfo);
                }
                else
                {
                    instrumentInfos.Add(dInfo);
                }
            }
            return instrumentInfos;
        }
    }
}
