/*
 * Builds readable change logs for edited sample, patient and parameter data. It also tracks which
 * sample model is current on each tab and merges one or more samples under a new sample ID. The
 * change-record methods add " label:old->new," fragments through GetChangeRecord and cut the final
 * comma. The per-tab dictionary curSampleDict is shared state, read and written only inside
 * lock(this). EndRead runs after the lock is released, so replacing a tab's model ends the read on
 * the model it replaces. ModifySampleIDInternal validates its input, merges results into a newly
 * prepared order sample, then either auto-classifies the sample or adds a re-exam route, and
 * persists the outcome.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Text;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    #region 类：SampleManageApp

    /// <summary>
    /// 样本管理应用层
    /// </summary>
    internal partial class SampleManageApp : SampleFilterAppBase, ISampleManageApp
    {
        #region 参数修改日志记录

        /// <summary>
        /// 记录修改后参数记录信息
        /// </summary>
        /// <param name="sample">修改的样本</param>
        /// <param name="paramChangedInfo">修改后参数信息</param>
        private void RecordParamsChange(ISample sample, Dictionary<string, KeyValuePair<string, string>> paramChangedInfo)
        {
            // Each entry becomes " <resolved parameter name>:<pair Key>-><pair Value>", so a pair
            // ("1","2") gives " name:1->2". The entries are joined with "," and get no trailing
            // comma, unlike the GetChangeRecord fragments.
            var changeInfos = paramChangedInfo.Select(param => string.Format(" {0}:{1}->{2}", ResManager.GetStrOrId(ParaNameWords.GetParamIdsExtension(param.Key)), param.Value.Key, param.Value.Value)).ToList();
            // The resource texts and the joined changes are concatenated and then used as the
            // format template, so any placeholders in the resource text receive the sample ID and
            // the analysis time. Operator string and access level both come from the current
            // context.
            UserLogService.UserLogger.RecordEvent(
                string.Empty,
                LogHelper.GetOperatorStr(this.context),
                UserLogService.LogType.ModifyParam,
                ResManager.GetStrOrId("IDS_LOG_EDIT"),
                string.Format(ResManager.GetStrOrId("IDS_TABVIEW_EDIT_SAMPLE_LOG") + ", " + ResManager.GetStrOrId("IDS_TABVIEW_EDIT_SAMPLE_LOG_TYPE_NAME") + ":" + string.Join(",", changeInfos),
                sample.SampleInfo.SampleID,
                sample.SampleAnalyzeTime),
                LogHelper.GetAccessLevel(this.context));
        }

        /// <summary>
        /// 获取样本信息（基本信息）修改记录
        /// </summary>
        /// <param name="src">原始样本基本信息</param>
        /// <param name="dst">修改后样本基本信息</param>
        /// <param name="oldRemarks">原报告备注信息</param>
        /// <param name="newRemarks">新报告备注信息</param>
        /// <returns>字符串结果</returns>
        [ExcludeFromCodeCoverage]
        private string GetSampleInfoChangeRecord(SampleInfo src, SampleInfo dst, Dictionary<ReportType, string> oldRemarks, Dictionary<ReportType, string> newRemarks)
        {
            string result = null;
            // A null for any of the four inputs returns null, the same value returned when nothing
            // changed.
            if (src == null || dst == null || oldRemarks == null || newRemarks == null)
            {
                return null;
            }

            StringBuilder strb = new StringBuilder();

            // Strings are compared by value, so a null and an empty value count as different; such
            // a pair is logged as ""->"".
            if (src.SerialNumber != dst.SerialNumber)
            {
                strb.Append(this.GetChangeRecord("IDS_LIST_LISNO", src.SerialNumber, dst.SerialNumber));
            }

            if (src.SpecimenType != dst.SpecimenType)
            {
                strb.Append(this.GetChangeRecord("IDS_ITEMTYPE", src.SpecimenType, dst.SpecimenType));
            }

            // Times are rendered as short date plus short time in the current culture, and a
            // missing value becomes empty, which GetChangeRecord shows as "". Two times that
            // differ only below the shown precision are still logged, with identical-looking text.
            if (src.SampleTime != dst.SampleTime)
            {
                strb.Append(this.GetChangeRecord("IDS_SAMPLE_INFO_DRAW_TIME", src.SampleTime.HasValue ? src.SampleTime.Value.ToShortDateString() + " " + src.SampleTime.Value.ToShortTimeString() : string.Empty, dst.SampleTime.HasValue ? dst.SampleTime.Value.ToShortDateString() + " " + dst.SampleTime.Value.ToShortTimeString() : string.Empty));
            }

            if (src.SubmissionTime != dst.SubmissionTime)
            {
                strb.Append(this.GetChangeRecord("IDS_SAMPLE_INFO_DILIVER_TIME", (!src.SubmissionTime.HasValue) ? string.Empty : (src.SubmissionTime.Value.ToShortDateString() + " " + src.SubmissionTime.Value.ToShortTimeString()), (!dst.SubmissionTime.HasValue) ? string.Empty : (dst.SubmissionTime.Value.ToShortDateString() + " " + dst.SubmissionTime.Value.ToShortTimeString())));
            }

            if (src.Submiter != dst.Submiter)
            {
                strb.Append(this.GetChangeRecord("IDS_SAMPLE_INFO_DILIVER_DOCTOR", src.Submiter, dst.Submiter));
            }

            // Only report types present in both dictionaries are compared, so a remark whose
            // report type appears only in the new or only in the old set is not logged.
            foreach (var remark in newRemarks)
            {
                if (oldRemarks.ContainsKey(remark.Key) && !string.Equals(oldRemarks[remark.Key], remark.Value))
                {
                    // A report type without an entry in the ID mapping yields an empty label,
                    // giving " <remark>():old->new,".
                    string reportStr = ReportTypeHelper.ReportTypeEnumToIdsDict.ContainsKey(remark.Key) ? ResManager.GetStrOrId(ReportTypeHelper.ReportTypeEnumToIdsDict[remark.Key]) : string.Empty;

                    // The fragment ends with a comma, the same as GetChangeRecord output, so the
                    // trim below treats both kinds alike.
                    string logStr = string.Format(" {0}({1}):{2}->{3},", new object[] { ResManager.GetStrOrId("IDS_REMARK"), reportStr, string.IsNullOrEmpty(oldRemarks[remark.Key]) ? "\"\"" : oldRemarks[remark.Key], string.IsNullOrEmpty(remark.Value) ? "\"\"" : remark.Value });
                    strb.Append(logStr);
                }
            }

            // Drops the final comma, so " A:1->2, B:x->y," becomes " A:1->2, B:x->y"; an empty
            // builder leaves result null to signal no changes.
            if (strb.Length > 0)
            {
                result = strb.Remove(strb.Length - 1, 1).ToString();
            }

            return result;
        }

        /// <summary>
        /// 获取样本信息（病人信息）修改记录
        /// </summary>
        /// <param name="src">原始病人信息</param>
        /// <param name="dst">修改后病人信息</param>
        /// <returns>字符串结果</returns>
        [ExcludeFromCodeCoverage]
        private string GetPatientInfoChangeRecord(PatientInfo src, PatientInfo dst)
        {
            string result = null;
            if (src == null || dst == null)
            {
                return null;
            }

            StringBuilder strb = new StringBuilder();

            if (src.PatientName != dst.PatientName)
            {
                strb.Append(this.GetChangeRecord("IDS_PATIENTINFO_FIRST_NAME", src.PatientName, dst.PatientName));
            }

            if (src.PatientLastName != dst.PatientLastName)
            {
                strb.Append(this.GetChangeRecord("IDS_PATIENTINFO_LAST_NAME", src.PatientLastName, dst.PatientLastName));
            }

            if (src.Gender != dst.Gender)
            {
                strb.Append(this.GetChangeRecord("IDS_TITLE_GENDER", src.Gender, dst.Gender));
            }

            if (src.Birthday != dst.Birthday)
            {
                strb.Append(this.GetChangeRecord("IDS_SAMPLE_INFO_BIRTHDAY", src.Birthday.HasValue ? src.Birthday.Value.ToShortDateString() : string.Empty, dst.Birthday.HasValue ? dst.Birthday.Value.ToShortDateString() : string.Empty));
            }

            // The nullable comparison already catches a value appearing or disappearing; AgeType
            // is checked separately, so a change of unit alone (5 years to 5 months) is logged as
            // "5<year text>->5<month text>".
            if (src.Age != dst.Age || src.Age.HasValue != dst.Age.HasValue || src.AgeType != dst.AgeType)
            {
                strb.Append(this.GetChangeRecord("IDS_TITLE_AGE", (!src.Age.HasValue ? string.Empty : src.Age.Value.ToString(CultureInfo.CurrentCulture)) + EnumHelper.GetAgeTypeStr(src.AgeType), (!dst.Age.HasValue ? string.Empty : dst.Age.Value.ToString(CultureInfo.CurrentCulture)) + EnumHelper.GetAgeTypeStr(dst.AgeType)));
            }

            if (src.PatientID != dst.PatientID)
            {
                strb.Append(this.GetChangeRecord("IDS_SAMPLE_INFO_MEDICAL_RECCORD_NO", src.PatientID, dst.PatientID));
            }

            if (src.AnimalType != dst.AnimalType)
            {
                strb.Append(this.GetChangeRecord("IDS_ANIMAL_TYPE", src.AnimalType, dst.AnimalType));
            }

            if (src.OwnerName != dst.OwnerName)
            {
                strb.Append(this.GetChangeRecord("IDS_OWNER_NAME", src.OwnerName, dst.OwnerName));
            }

            if (src.Diagnosis != dst.Diagnosis)
            {
                strb.Append(this.GetChangeRecord("IDS_SAMPLE_INFO_DIAGNOSIS", src.Diagnosis, dst.Diagnosis));
            }

            if (strb.Length > 0)
            {
                result = strb.Remove(strb.Length - 1, 1).ToString();
            }

            return result;
        }

        /// <summary>
        /// 得到一条修改日志记录
        /// </summary>
        /// <param name="ids">键</param>
        /// <param name="src">修改前值</param>
        /// <param name="dst">修改后值</param>
        /// <returns>字符串结果</returns>
        [ExcludeFromCodeCoverage]
        private string GetChangeRecord(string ids, string src, string dst)
        {
            // For example ("IDS_X", null, "B") gives " <text of IDS_X>:""->B,"; null and empty
            // both render as a pair of quotes.
            return string.Format(" {0}:{1}->{2},", ResManager.GetStrOrId(ids), string.IsNullOrEmpty(src) ? "\"\"" : src, string.IsNullOrEmpty(dst) ? "\"\"" : dst);
        }

        #endregion

        #region 显示管理
        /// <summary>
        /// 仓库样本信息更新事件处理函数
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">样本更新事件值</param>
        private void OnSampleUpdated(object sender, SampleEventArgs e)
        {
            // Updates of type UNotifyRefresh are ignored; for any other update, each tab whose
            // current model holds this sample identifier is set again.
            if (e.operateType != OperateType.UNotifyRefresh)
            {
                // The tab list is a copy taken under the lock, so SetManageSample runs without
                // holding it.
                List<SampleTabType> sampleClassificationTypes = this.GetSampleClassificationTypes(e.Identifier);
                foreach (var classify in sampleClassificationTypes)
                {
                    this.SetManageSample(classify, e.Identifier);
                }
            }
        }
        #endregion 显示管理

        #region 读取状态管理
        /// <summary>
        /// 记录更改样本信息历史。
        /// </summary>
        /// <param name="sample">更改的样本。</param>
        /// <param name="act">操作行为。</param>
        /// <param name="name">操作行为参数。</param>
        /// <param name="time">操作时间。</param>
        /// <param name="reportType">报告类型</param>
        /// <param name="analyzeMode">分析模式</param>
        private void RecordSampleHistory(ReportType reportType, ISample sample, SampleDoneAction act, string name, DateTime time, string analyzeMode)
        {
            // The history record is fetched for the sample, updated with the action, then passed
            // to Add; the result of Add is only traced, and callers are not told whether saving
            // worked.
            ISampleHistoryRepository sampleHistoryRepository = (ISampleHistoryRepository)RepositoryFactory.GetRepository(typeof(ISampleHistory));
            var sampleHistory = sampleHistoryRepository.QuerySampleHistory(sample.Identifier);
            sampleHistory.UpdateResult(new HistoryActionDetail(reportType, analyzeMode), act, name, time);

            bool res = sampleHistoryRepository.Add(sampleHistory);

            GenericLogger<TraceLogger>.RecordInfo(
                "SampleManageApp.RecordSampleHistory: ret is {0}, act is {1}, name is {2}.",
                res, act, name);
        }

        /// <summary>
        /// 结束读取样本或者当前进入为null时
        /// </summary>
        /// <param name="model">样本Model</param>
        private void EndRead(SampleModel model)
        {
            // Without a logged-in user the method returns early, and the model passed in is not
            // disposed on this path.
            IUser user = this.context.LoginUser;
            if (user == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.EndRead:fail, user is {0}.", user);
                return;
            }

            if (model != null)
            {
                // The sample is queried again by identifier so that the stored sample records the
                // end of the read; the model is disposed even when the query finds nothing.
                ISample sample = this.repository.Query(model.SampleModelDto.Identifier);
                if (sample != null)
                {
                    sample.EndRead(user.UserInfo);
                }

                model.Dispose();
            }
        }

        /// <summary>
        /// 获取当前的SampleModel。
        /// </summary>
        /// <param name="sampleTabType">表结构类型</param>
        /// <returns>指定类型的SampleModel。</returns>
        private SampleModel GetCurSampleModel(SampleTabType sampleTabType)
        {
            // lock(this) guards curSampleDict; the switch and classification methods take the same
            // lock.
            lock (this)
            {
                return this.curSampleDict.ContainsKey(sampleTabType) ? this.curSampleDict[sampleTabType] : null;
            }
        }

        /// <summary>
        /// 切换当前的SampleModel。
        /// </summary>
        /// <param name="sampleTabType">表结构类型</param>
        /// <param name="model">需要切换到的SampleModel。</param>
        private void SwitchCurSampleModel(SampleTabType sampleTabType, SampleModel model)
        {
            SampleModel lastModel = null;
            lock (this)
            {
                // The previous model is captured before being overwritten so that its read can be
                // ended.
                if (this.curSampleDict.ContainsKey(sampleTabType))
                {
                    lastModel = this.curSampleDict[sampleTabType];
                }

                // The indexer adds or replaces the entry, and a null model is allowed, which
                // clears the tab's current sample.
                this.curSampleDict[sampleTabType] = model;
            }

            // EndRead is called outside the lock, so the repository query and disposal do not
            // block other tab lookups.
            this.EndRead(lastModel);
        }
        #endregion 读取状态管理

        #region 样本分类信息

        /// <summary>
        /// 获取指定样本的当前样本分类信息
        /// </summary>
        /// <param name="identifier">样本标识</param>
        /// <returns>当前样本分类信息</returns>
        private List<SampleTabType> GetSampleClassificationTypes(string identifier)
        {
            List<SampleTabType> ret;
            lock (this)
            {
                // Entries whose model is null are skipped, so cleared tabs never match an
                // identifier.
                ret = this.curSampleDict.Where(kvp => kvp.Value != null && kvp.Value.SampleModelDto.Identifier == identifier).Select(kvp => kvp.Key).ToList();
            }

            return ret;
        }

        /// <summary>
        /// 获取指定样本的所有样本分类信息
        /// </summary>
        /// <returns>所有样本分类信息</returns>
        private List<SampleTabType> GetAllSampleClassificationTypes()
        {
            List<SampleTabType> ret;
            lock (this)
            {
                // Returns a snapshot of the keys, so callers can iterate it after the lock is
                // released.
                ret = this.curSampleDict.Keys.ToList();
            }

            return ret;
        }

        #endregion 样本分类信息
        #region 修改SampleID
        /// <summary>
        /// 合并SampleInfo
        /// 1. 创建时间按照最老的
        /// </summary>
        private ModifySampleIDResult ModifySampleIDInternal(string newSampleID, out ISample internalSample, params SampleIDModifyInfo[] infos)
        {
            // All step results are declared before the try block so the finally block can trace
            // how far the merge got, including on early returns.
            List<AnalyzerResultBase> results = new List<AnalyzerResultBase>();
            IUser user = null;
            List<SampleInfo> sampleInfos = new List<SampleInfo>();
            IAnalyzer analyzer = null;
            OrderUserState orderUserState = new OrderUserState();
            ITube tube = null;
            bool prepareMergeResultsRes = false;
            bool mergeResultsRes = false;
            PrepareSampleState state = new PrepareSampleState();
            TestItems reviseTestItems = null;
            ReviseTestItemsResult reexamRes = ReviseTestItemsResult.Unknown;
            bool isTransmit = false;
            bool updateSampleRes = false;
            bool updateHistoryRes = false;
            bool addRouteRes = false;
            bool setWaitManualAuditRes = false;
            int deletedOriginSamplesCount = 0;
            bool maintainModifiedSamplesRes = false;
            bool isSuccess = false;
            internalSample = null;
            DateTime sampleCreateTime = DateTime.MinValue;

            try
            {
                user = this.context.LoginUser;
                if (user == null)
                {
                    // With no logged-in user the method returns Fail before touching any sample.
                    return ModifySampleIDResult.Fail;
                }

                // An empty info array, or any info without a sample, gives NotExist.
                bool areInfosValid = infos.Length > 0 && infos.All(i => i.Sample != null);
                if (!areInfosValid)
                {
                    return ModifySampleIDResult.NotExist;
                }

                sampleInfos = infos.Select(i => i.Sample.SampleInfo).ToList();

                // The new ID must be non-empty and must not be an invalid-sample or background ID.
                // It must also differ from every source ID, so merging "A" and "B" into "A"
                // returns SampleIDInvalid.
                bool isNewSampleIDValid = (string.IsNullOrEmpty(newSampleID) == false) && (SampleDataHelper.IsSampleInvalidIgnoreCase(newSampleID) == false) && (SampleDataHelper.IsBackground(newSampleID) == false);
                if (isNewSampleIDValid == false || sampleInfos.Any(i => i.SampleID == newSampleID))
                {
                    return ModifySampleIDResult.SampleIDInvalid;
                }

                CurrentParamUnitConfig configProvider = ConfigService.ConfigProvider.New<CurrentParamUnitConfig>();

                // The merged sample takes the oldest creation time, for example the earlier of
                // 08:00 and 09:30. Item type, analyzer and tube come from the first info only.
                sampleCreateTime = sampleInfos.Min(i => i.CreateTime);
                ItemType itemType = sampleInfos[0].ItemType;
                analyzer = ApplicationsHelper.GetLastestCountAnalyzer(infos[0].Sample);
                tube = AnalyzeService.Instance.FindTube(analyzer, infos[0].Sample);
                // Order user state is gathered from every source sample into one shared object
                // before the new sample is prepared.
                infos.ToList().ForEach(
                    info =>
                    {
                        ApplicationsHelper.FillOrderUserState(orderUserState, info.Sample, analyzer);
                    }
                );
                var newSampleInfo = new SampleInfo()
                {
                    SampleID = newSampleID,
                    ItemType = itemType,
                    CreateTime = sampleCreateTime
                };

                // A failure here returns Fail before any order sample is prepared.
                prepareMergeResultsRes = PrepareMergeResults(newSampleInfo, infos, results);

                if (!prepareMergeResultsRes)
                {
                    return ModifySampleIDResult.Fail;
                }

                // PrepareOrderSample fills state with the new sample and history, which the rest
                // of the method and the finally block rely on.
                PrepareOrderSample(newSampleID, itemType, analyzer, tube, state, results, sampleCreateTime, orderUserState);

                // If merging fails, the method returns Fail, but the finally block can still
                // transmit a sample already prepared in state.
                mergeResultsRes = MergeResults(state, results, tube);

                if (!mergeResultsRes)
                {
                    return ModifySampleIDResult.Fail;
                }
                // 自定义参数计算
                CalculateCustomParams(state.Sample);
                ReportService.Instance.NotitySampleBeginTAT(state.Sample);
                AnalyzeService.Instance.ChangeRelateTubes(state.Sample, analyzer);

                // Only results of the CRP modify type are passed to the CRP correction.
                var crpResults = results.Select(r => r as ModifyAnalyzerCrpResult).Where(r => r != null).ToList();

                CorrectCrp(analyzer, state.Sample, newSampleID, crpResults);

                reviseTestItems = state.Sample == null ? null : state.Sample.RemainTestItemsInfo;
                bool needReviseAfterMergeResults = NeedReviseAfterMergeResults(reviseTestItems, results);

                reexamRes = AnalyzeService.Instance.ManualReviseTestItems(state.Sample, analyzer, reviseTestItems, false, this.context.GetsCurrentLoginUserInfo(), ApplicationsHelper.PrepareSampleHistory(state.Sample));
                bool reexamSuccess = ReviseTestItemsResultHelper.IsSuccess(reexamRes);

                // Case choice: when no revision is needed, the sample is auto-classified. When
                // revision is needed but the manual revise call fails, reports are kept waiting
                // for audit. When revision is needed, a re-exam route is added whether or not the
                // revise succeeds.
                bool needAutoTransmit = !needReviseAfterMergeResults;
                bool needWaitAuditAfterRM = needReviseAfterMergeResults && !reexamSuccess;

                if (needWaitAuditAfterRM)
                {
                    this.EnsureWaitAuditStateAfterModifySampleID(state, results);
                }

                if (needAutoTransmit)
                {
                    this.EnsureAutoClassifyAfterModifySampleID(analyzer, state, results, out isTransmit);
                    AutoShiftMicroCheck(state.Sample);
                    // The auto-transmit path does not add a route, so the route step counts as
                    // successful here.
                    addRouteRes = true;
                }
                else
                {
                    //add a reexam route
                    ApplicationsHelper.DetermineNeedManualCheck(state.Sample);
                    addRouteRes = ApplicationsHelper.AddRoute(state.History.Routes);
                }

                ReportService.Instance.MatchRefGroup(state.Sample, InstrumentService.Instruments);
                updateSampleRes = ApplicationsHelper.UpdateSample(state.Sample, OperateType.Default);
                updateHistoryRes = ApplicationsHelper.UpdateSampleHistory(state.History);

                // Source samples are maintained after the merged sample and history are saved; the
                // number of deleted originals is returned through the out parameter.
                maintainModifiedSamplesRes = MaintainModifiedSamples(infos, configProvider, out deletedOriginSamplesCount);

                RecordModifySampleIDLog(this.context, newSampleID, results);
                AddModifyInvalidSampleIDOperateHistories(state.Sample, results);

                // Success needs the sample update, history update, route step and source
                // maintenance all to succeed.
                isSuccess = updateSampleRes && updateHistoryRes && addRouteRes && maintainModifiedSamplesRes;

                ModifySampleIDResult modifySampleIDResult = isSuccess ? ModifySampleIDResult.Success : ModifySampleIDResult.Fail;
                // Delete is combined with the outcome flag, so a successful merge that deleted two
                // originals returns Success|Delete.
                modifySampleIDResult = deletedOriginSamplesCount > 0 ? modifySampleIDResult | ModifySampleIDResult.Delete : modifySampleIDResult;

                // The merged sample is handed out only when this point is reached; early returns
                // leave internalSample null.
                internalSample = state.Sample;
                return modifySampleIDResult;
            }
            finally
            {
                // Runs on every exit, including exceptions and early Fail returns after
                // preparation. If auto-classification did not transmit, a prepared sample with at
                // least one result from a non-default source is transmitted directly.
                if (!isTransmit && state.Sample != null)
                {
                    var tubeCount = results.Count(r => r.Source != ItemSource.Default);
                    var hasTube = tubeCount > 0;
                    if (hasTube)
                    {
                        ApplicationsHelper.DirectTransmitSample(state.Sample, state.Sample.Tests, TransmitReason.Default);
                    }
                }
                // The trace includes every intermediate result in its final state, so a partial
                // run shows which step stopped it.
                GenericLogger<TraceLogger>.RecordInfo(
                    "SampleManageApp.ModifySampleIDInternal:finished, newSampleID is {0}, infos is {1}, user is {2}, sampleInfos is {3}, analyzer is {4}, tube is {5}, " +
                    "prepareMergeResultsRes is {6}, mergeResultsRes is {7}, state is {8}, reviseTestItems is {9}, reexamRes is {10}, isTransmit is {11}, " +
                    "updateSampleRes is {12}, updateHistoryRes is {13}, addRouteRes is {14}, setWaitManualAuditRes is {15}, deletedOriginSamplesCount is {16}, " +
                    "maintainModifiedSamplesRes is {17}, isSuccess is {18}, orderUserState is {19}.",
                    newSampleID, string.Join("+", infos.AsEnumerable()), user, string.Join("+", sampleInfos), analyzer, tube,
                    prepareMergeResultsRes, mergeResultsRes, state, reviseTestItems, reexamRes, isTransmit,
                    updateSampleRes, updateHistoryRes, addRouteRes, setWaitManualAuditRes, deletedOriginSamplesCount,
                    maintainModifiedSamplesRes, isSuccess, orderUserState);
            }
        }

        /// <summary>
        /// 确保需要复查的项目是等待审核状态
        /// 
        /// 项目状态未被决策引擎或审核记录调整，可能导致调用者认为正在模拟的项目已经完成，如：
        ///     1. 样本修改结果已经复查过
        ///     2. 样本修改结果的原样本有审核记录，且修改概率与要修改的项目一致
        /// <paramref name="state"/>(从临时卡中调用时，state.Sample为null)
        /// </summary>
        private void EnsureWaitAuditStateAfterModifySampleID(PrepareSampleState state, IList<AnalyzerResultBase> results)
        {
            // State may hold no sample, for example when called from the temporary card, and then
            // there is nothing to adjust.
            var sample = state.Sample;
            if (sample == null)
            {
                return;
            }

            var reports = sample.Reports;
            // Report types come from the merged results, with duplicates removed so each report is
            // handled once.
            var reportTypes = results.Select(r => r.TestType.GetReport()).Distinct().ToArray();
            foreach (var reportType in reportTypes)
            {
                // A result type with no matching report on the sample is skipped.
                var report = reports.FirstOrDefault(r => r.Type == reportType);
                if (report == null)
                {
                    continue;
                }

                var reportState = report.State;
                // Only reports already in WaitManualAudit get SetWaitManualAudit applied again;
                // reports in any other state are left unchanged.
                var needSetWaitManualAudit = (reportState == SampleState.WaitManualAudit);
                if (needSetWaitManualAudit)
                {
                    sample.SetWaitManualAudit(reportType);
                }
            }
        }
        #endregion
    }
    #endregion
}
