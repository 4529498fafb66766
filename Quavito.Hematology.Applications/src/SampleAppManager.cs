/*
 * Exposes the client's sample operations as a facade. Nearly every public method forwards
 * unchanged to one of two helpers built from the same context: collectionApp handles tab
 * collections, searches, exports, imports and abnormal-sample lists, and sampleApp handles the
 * single sample being viewed, edited, audited, printed or transmitted. Prompt and modify-ID
 * history calls go to process-wide singletons instead. A few methods add logic of their own:
 * SetCurrentSample and RefreshSpecificOrderSamples point both helpers at the same sample,
 * UpdateSampleTabSpecification updates both views, BeginExeSearchQuery rewrites date ranges, and
 * GetSamplesCount checks the licence.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Repositories;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications 
{
    /// <summary>
    /// SampleAppManager提供客户端样本相关的操作接口和操作实现。
    /// </summary>
    internal class SampleAppManager : SampleFilterAppBase, ISampleAppManager
    {
        /// <summary>
        /// 样本匣/优先架匣应用操作类。
        /// </summary>
        private SampleCollectionManageApp collectionApp;

        /// <summary>
        /// 样本应用操作类。
        /// </summary>
        private SampleManageApp sampleApp;

        /// <summary>
        /// 样本管理构造函数，初始化样本匣和样本操作类。
        /// </summary>
        /// <param name="srcContext"></param>
        public SampleAppManager(ClientServiceProviderContextBase srcContext) : base(srcContext)
        {
            // Both helpers are built from the one context passed in. The forwarding methods below
            // use these fields with no null check, so they must stay assigned for the object's
            // whole lifetime.
            collectionApp = new SampleCollectionManageApp(srcContext);
            sampleApp = new SampleManageApp(srcContext);
        }

        /// <summary>
        /// 通过报告类型获取异常样本的报警信息的方法。
        /// </summary>
        public System.Collections.Generic.List<CommonTypes.AbnormalAlert> GetAbnormalAlertByReportType(CommonTypes.ReportType[] reportTypes)
        {
            // The alert list comes straight from sampleApp, including whatever sampleApp returns
            // for an empty or null reportTypes array.
            return sampleApp.GetAbnormalAlertByReportType(reportTypes);
        }

		/// <summary>
        /// 更新打印位置的接口
        /// </summary>
        public bool SetTestPrintState(string Identifier, List<string> testIds)
        {
            // Print state goes to sampleApp, the same helper that answers UpdateAutoPrintSet,
            // GetAutoPrintSampleInfo and IsSampleTestNeedPrint.
            return sampleApp.SetTestPrintState(Identifier, testIds);
        }

        /// <summary>
        /// 指示是否显示样本管Or架缓存Tab页。
        /// </summary>
        /// <returns></returns>
        public bool IsShowSampleTabRackCache(List<string> filterAnalyzerID)
        {
            // The analyzer ID filter is handed to collectionApp unchanged, and collectionApp makes
            // the whole visibility decision.
            return collectionApp.IsShowSampleTabRackCache(filterAnalyzerID);
        }

        /// <summary>
        /// 更新自动打印设置的接口
        /// </summary>
        public bool UpdateAutoPrintSet(bool isArrivedPrint, bool isAuditedPrint, bool isWaitIngMicroPrint)
        {
            // The three flags are forwarded positionally in the order received, so reordering the
            // arguments here would silently change which print trigger each flag controls.
            return sampleApp.UpdateAutoPrintSet(isArrivedPrint, isAuditedPrint, isWaitIngMicroPrint);
        }

        /// <summary>
        /// 获取需要执行自动打印的项目信息
        /// </summary>
        /// <returns></returns>
        public List<AutoPrintSampleInfo> GetAutoPrintSampleInfo()
        {
            // The entries returned here have the same type that IsSampleTestNeedPrint takes, and
            // both calls go to the same sampleApp instance.
            return sampleApp.GetAutoPrintSampleInfo();
        }

        /// <summary>
        /// 用于轮询指定优先T,样本管或样本架夹中的某个样本信息是否发生改变。结果有三种情况：
        /// 1.样本信息未发生改变，区别于长轮询等待超时的情况。
        /// 2.样本信息发生改变且内存中没有相关信息，返回true，再通过接口param=UpdateCurSample()获取最新的样本信息。
        /// 3.样本信息发生改变且内存中有相关信息，返回true，更新内存中的样本信息,客户端直接调用param=GetCurSampleDTO()以显示样本信息。
        /// </summary>
        public bool PollSampleData(SampleTabType sampleTabType)
        {
            // The tab type is the same key used by SetCurrentSample and GetCurrentSampleDto, so
            // the poll and the later read refer to the sample selected for that tab.
            return sampleApp.PollSampleData(sampleTabType);
        }

        /// <summary>
        /// 查询样本操作者等个性化信息发生改变时返回true
        /// </summary>
        public bool PollSampleOperater(SampleTabType sampleTabType)
        {
            // This is a separate poll from PollSampleData; it covers the operator data that
            // GetCurrentSampleOperater returns for the same tab.
            return sampleApp.PollSampleOperater(sampleTabType);
        }

        /// <summary>
        ///  用于轮询指定样本管或样本架夹中的所有样本的基础信息是否发生改变。结果有三种情况：
        ///  1.样本信息未发生改变，区别于长轮询等待超时的情况。
        ///  2.样本信息发生改变且内存中没有相关信息，返回true，再通过接口param=UpdateSampleCollection()获取最新的样本信息。
        ///  3.样本信息发生改变且内存中有信息，返回true，更新内存中的样本信息，客户端直接调用param=GetSampleCollectionModel()以显示样本信息。
        ///  在updateSampleCollection或getSampleCollectionModel出错的情况下用异常状态表示。
        /// </summary>
        public CollectionPollResult PollCollectionData(SampleTabType sampleTabType)
        {
            // Collection-level polling lives in collectionApp, while the single-sample poll
            // PollSampleData goes to sampleApp.
            return collectionApp.PollCollectionData(sampleTabType);
        }

        /// <summary>
        /// 用于轮询指定样本管或样本架夹中报警样本的状态是否发生改变。结果有三种情况：
        /// 1.报警样本状态未发生改变，区别于长轮询等待超时的情况。
        /// 2.报警样本状态发生改变且内存中没有相关信息，返回true，再通过接口RefreshAlarmSamples()获取最新的样本信息。
        /// 3.报警样本状态发生改变且内存中有信息，返回true，更新内存中的报警样本信息，客户端直接调用param=GetAlarmSamples()以显示样本信息。
        /// </summary>
        public CollectionState PollAlarmSampleCollectionData(SampleTabType sampleTabType)
        {
            // Only a CollectionState comes back here; the alarm sample list itself is fetched with
            // RefreshAlarmSamples, which also goes to collectionApp.
            return collectionApp.PollAlarmSampleCollectionData(sampleTabType);
        }

        /// <summary>
        /// 刷新报警样本管或样本架夹的样本信息。
        /// </summary>
        public AlarmSampleModel RefreshAlarmSamples(SampleTabType sampleTabType, SampleOrderField orderColumn)
        {
            return collectionApp.RefreshAlarmSamples(sampleTabType, orderColumn);
        }

        /// <summary>
        /// 获取性能验证的规范，包括对测试数目及病种设置,如果只获取测试数目的设置则病种的标识为“验证”
        /// </summary>
        /// <see cref="CommonTypes.PerformanceVerifySpecification"/>
        public CommonTypes.PerformanceVerifySpecification GetPerformanceVerifySpecification()
        {
            return collectionApp.GetPerformanceVerifySpecification();
        }

        /// <summary>
        /// 设置性能验证的规范，包括测试数目,病种可选
        /// </summary>
        public bool SetPerformanceVerifySpecification(CommonTypes.PerformanceVerifySpecification specification)
        {
            // The getter and setter of the specification both go to collectionApp; the
            // specification is passed through here without a null check.
            return collectionApp.SetPerformanceVerifySpecification(specification);
        }

        /// <summary>
        /// 根据当前选中的tub，设置对应的检测样本为当前样本
        /// </summary>
        public bool SetCurrentSample(SampleTabType sampleTabType, string id)
        {
            // collectionApp is updated first, and its result is what the caller receives.
            // sampleApp.SetManageSample runs whatever that result is, so the single-sample side
            // moves to id even when the collection side returns false.
            bool ret = collectionApp.SetCurrentSample(sampleTabType, id);
            sampleApp.SetManageSample(sampleTabType, id);
            return ret;
        }

        /// <summary>
        /// 无历史结果的样本DTO
        /// </summary>
        public SampleModelDto GetSampleModelDtoWithoutHistoryResult(string sampleId, ReportType autoPrintReportType, System.Collections.Generic.List<string> autoPrintTestIds)
        {
            // This takes an explicit sampleId plus the auto-print report type and test IDs instead
            // of a tab type, so it is not limited to a tab's current sample.
            return sampleApp.GetSampleModelDtoWithoutHistoryResult(sampleId, autoPrintReportType, autoPrintTestIds);
        }

        /// <summary>
        /// Takes one entry of the kind GetAutoPrintSampleInfo returns and lets sampleApp answer
        /// whether it needs printing.
        /// </summary>
        public bool IsSampleTestNeedPrint(CommonTypes.AutoPrintSampleInfo info)
        {
            return sampleApp.IsSampleTestNeedPrint(info);
        }

        /// <summary>
        /// 获取样本详细数据，该函数分两种情况：
        /// 先调用取的是updateCurSample成功后更新的缓存样本；
        /// 直接调用时则会重新查询后获取样本详细信息（耗时几十ms）。
        /// </summary>
        public SampleModelDto GetCurrentSampleDto(SampleTabType sampleTabType)
        {
            return sampleApp.GetCurrentSampleDto(sampleTabType);
        }

        public SampleModelDto GetPerformanceVerifySampleDto(string id)
        {
            // Looks the sample up by id instead of by tab; the verification rules it relates to
            // are read and written through the PerformanceVerifySpecification methods on
            // collectionApp.
            return sampleApp.GetPerformanceVerifySampleDto(id);
        }

        /// <summary>
        /// 获取所有样本历史结果信息
        /// </summary>
        public List<HistoryInfo> GetHistoryInfos(string id, List<ReportType> reportTypes)
        {
            return sampleApp.GetHistoryInfos(id, reportTypes);
        }

        /// <summary>
        /// 获取Graph类数据
        /// </summary>
        public AnalyzeGraphDto GetSampleGraph(string sampleID, string testID)
        {
            return sampleApp.GetSampleGraph(sampleID, testID);
        }

        /// <summary>
        /// 随着样本信息轮询获获取到的个性化数据
        /// </summary>
        public SampleOperaterModel GetCurrentSampleOperater(SampleTabType sampleTabType)
        {
            // Read with the same tab key as PollSampleOperater, typically after that poll has
            // returned true.
            return sampleApp.GetCurrentSampleOperater(sampleTabType);
        }

        /// <summary>
        /// 查询每个状态下可查询的指定的样本的信息，用于生成样本列表的实体
        /// </summary>
        public SampleDisplayFields QuerySampleFields(SampleTabType sampleTabType, string id)
        {
            // The tab type and id together select the sample, and collectionApp's result is
            // returned as is, including null.
            var fields = collectionApp.QuerySampleFields(sampleTabType, id);
            return fields;
        }

        public TableDisplayFields QueryTableFields(string id)
        {
            // Single-id form; QueryBatchTableFields below sends a whole list to collectionApp in
            // one call instead of one call per id.
            var fields = collectionApp.QueryTableFields(id);
            return fields;
        }

        public List<TableDisplayFields> QueryBatchTableFields(List<string> ids)
        {
            // The id list is forwarded in one call, and the returned list is passed back
            // unchanged.
            var fields = collectionApp.QueryBatchTableFields(ids);
            return fields;
        }

        /// <summary>
        /// 发起样本编辑操作。
        /// </summary>
        public SampleEditStatus BeginEdit(SampleBeginEditCheckCondition sampleBeginEditCheckCondition, string id, string version)
        {
            // BeginEdit, EndEdit and the Edit* methods below all go to sampleApp and are keyed by
            // sample id; the version string is forwarded unchanged.
            return sampleApp.BeginEdit(sampleBeginEditCheckCondition, id, version);
        }

        /// <summary>
        /// 提交或取消样本编辑操作。
        /// </summary>
        public bool EndEdit(string id)
        {
            // Nothing in this class records whether BeginEdit was called for this id; any session
            // tracking lives in sampleApp.
            return sampleApp.EndEdit(id);
        }

        /// <summary>
        /// 修改样本信息
        /// </summary>
        public bool EditSampleInfo(string id, SampleInfo info, Dictionary<ReportType, string> remarks)
        {
            // remarks maps each report type to its remark text and is forwarded together with
            // info, without checks here.
            return sampleApp.EditSampleInfo(id, info, remarks);
        }

        /// <summary>
        /// 修改病人信息
        /// </summary>
        public bool EditPatientInfo(string id, PatientInfo info)
        {
            return sampleApp.EditPatientInfo(id, info);
        }

        /// <summary>
        /// 修改研究者信息
        /// </summary>
        public OperateResult EditResearchInfo(string id, ResearchInfo info, string version)
        {
            // Unlike EditSampleInfo and EditPatientInfo, this method and EditCriticalComment take
            // a version and return an OperateResult instead of a bool.
            return sampleApp.EditResearchInfo(id, info, version);
        }

        /// <summary>
        /// 修改危急值评论
        /// </summary>
        public OperateResult EditCriticalComment(string id, CriticalCommet comment, string version)
        {
            return sampleApp.EditCriticalComment(id, comment, version);
        }

        /// <summary>
        /// 调用该接口用于判断指定的报告项是否可以审核,用于审核按钮的灰化
        /// </summary>
        public bool IsReadyForAudit(string id, ReportType[] reportTypes)
        {
            return sampleApp.IsReadyForAudit(id, reportTypes);
        }

        /// <summary>
        /// 部分审核
        /// </summary>
        public OperateResult PartialAudit(string id, string version, string testid, List<string> parameters)
        {
            // The audit calls all take the sample version and go to sampleApp. PartialAudit is
            // keyed by one testid and a parameter list, while CommonSingleAudit and Unaudit are
            // keyed by report types and return a ReportOperateResult.
            return sampleApp.PartialAudit(id, version, testid, parameters);
        }

        /// <summary>
        /// 单一值审核
        /// </summary>
        public ReportOperateResult CommonSingleAudit(string id, string version, ReportType[] reportTypes)
        {
            return sampleApp.CommonSingleAudit(id, version, reportTypes);
        }

        /// <summary>
        /// 发起解决
        /// </summary>
        public OperateResult Resolve(string id, string version)
        {
            return sampleApp.Resolve(id, version);
        }

        /// <summary>
        /// 发起取消审核操作
        /// </summary>
        /// <param name="id"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public ReportOperateResult Unaudit(string id, string version, ReportType[] reportTypes)
        {
            return sampleApp.Unaudit(id, version, reportTypes);
        }

        /// <summary>
        /// 发起恢复操作
        /// </summary>
        public OperateResult Recover(string id, string version)
        {
            return sampleApp.Recover(id, version);
        }

        /// <summary>
        ///接收参考结果
        /// </summary>
        public OperateResult UseRefResult(string id, string version, List<string> testIds)
        {
            return sampleApp.UseRefResult(id, version, testIds);
        }

        /// <summary>
        /// 传输结果
        /// </summary>
        public Dictionary<ReportType, SampleCommResult> Comm(string id, List<ReportType> reportTypes, bool tryDirectTransmit, string version, CommunicationContentType type)
        {
            // Returns one SampleCommResult per report type;
            // SampleCommResultHelper.FillExceptionResult builds a map of the same shape when a
            // single outcome must cover every type.
            return sampleApp.Comm(id, reportTypes, tryDirectTransmit, version, type);
        }

        /// <summary>
        /// 获取脏样本的ID列表
        /// </summary>
        public List<string> GetDirtySamples(SampleTabType sampleTabType)
        {
            // Dirty-sample IDs are looked up per tab in collectionApp.
            return collectionApp.GetDirtySamples(sampleTabType);
        }

        /// <summary>
        /// 对当前样本集中进行指定方式的排序。
        /// </summary>
        public SampleCollectionModelExtension RefreshSpecificOrderSamples(SampleTabType sampleTabType, SampleOrderField orderColumn)
        {
            // The collection is reordered first, and then sampleApp is pointed at that
            // collection's current sample so that both helpers agree on it.
            SampleCollectionModelExtension result = collectionApp.RefreshSpecificOrderSamples(sampleTabType, orderColumn);
            // A null result still leads to a SetManageSample call, but with string.Empty as the
            // id; for example, a refresh that returns null leaves sampleApp set to an empty id for
            // this tab.
            string id = result == null ? string.Empty : result.SampleCollectionModel.CurSampleId;
            sampleApp.SetManageSample(sampleTabType, id);
            return result;
        }

        /// <summary>
        /// 更新tab页的规格和当前样本
        /// </summary>
        public bool UpdateSampleTabSpecification(SampleTabType tabType, SampleTabSpecification sampleTabSpecification, bool isInital)
        {
            // A null specification returns false before either helper is touched, so neither view
            // changes.
            if (null == sampleTabSpecification)
            {
                return false;
            }
            // The && short-circuits. If collectionApp's update returns false,
            // sampleApp.UpdateCurSampleView is never called and false is returned, so true means
            // both updates succeeded. isInital goes to both helpers.
            return collectionApp.UpdateSampleViewCollection(tabType, sampleTabSpecification, isInital) && sampleApp.UpdateCurSampleView(tabType, isInital);
        }

        /// <summary>
        /// 指定tab可见样本个数
        /// </summary>
        public int GetSamplesCount(SampleTabType sampleTabType)
        {
            //增加对授权的控制
            if (!Licence.Instance.IsValid)
                return 0;

            // This point is reached only with a valid licence; with an invalid one the method
            // returns 0 without asking collectionApp.
            return collectionApp.GetSamplesCount(sampleTabType);
        }

        /// <summary>
        /// 删除数据库中的样本。
        /// </summary>
        public OperateResult DeleteSample(string id)
        {
            return sampleApp.DeleteSample(id);
        }

        /// <summary>
        /// 手动结果修改
        /// </summary>
        public EditedParamResult EditTestParameters(string sampleID, List<ParamModel> parameters, List<string> testIds)
        {
            // This returns an EditedParamResult, while the micro and morphology edit methods below
            // return only a bool; all of them go to sampleApp.
            return sampleApp.EditTestParameters(sampleID, parameters, testIds);
        }

        /// <summary>
        /// 更新样本的项目的参考范围
        /// </summary>
        public bool UpdateTestsParamRefLimits(string sampleID, List<ReportType> reportTypes)
        {
            return sampleApp.UpdateTestsParamRefLimits(sampleID, reportTypes);
        }

        /// <summary>
        /// 鉴定结果修改
        /// <para>通过lotnum更新其他参数</para>
        /// </summary>
        public bool EditMicroCheckVerifyInfo(string sampleID, MicroCheckVerifyInfo microCheckVerifyInfo)
        {
            return sampleApp.EditMicroCheckVerifyInfo(sampleID, microCheckVerifyInfo);
        }

        /// <summary>
        /// 手动结果修改
        /// </summary>
        public bool EditMicroParameters(string sampleID, List<ParamModel> parameters)
        {
            return sampleApp.EditMicroParameters(sampleID, parameters);
        }

        /// <summary>
        /// 设置当前选中的页签
        /// </summary>
        public bool SetCurrentTest(string sampleID, string testID)
        {
            return sampleApp.SetCurrentTest(sampleID, testID);
        }

        /// <summary>
        /// 形态结果修改
        /// </summary>
        public bool EditMorphologyParameters(string sampleID, List<ParamModel> parameters)
        {
            return sampleApp.EditMorphologyParameters(sampleID, parameters);
        }

        /// <summary>
        /// 手工/自动，审核/待审核状态相互切换
        /// </summary>
        public OperateResult ShiftAuditMethod(string sampleId, SampleState targetState, string version)
        {
            return sampleApp.ShiftAuditMethod(sampleId, targetState, version);
        }

        public bool BeginExportSampleIdsQuery(SampleTabSpecification sampleTabDetails, DBQueryCondition condition, SearchType type, List<string> filterSerialNos)
        {
            // The export ID query is started here. IsAsyncQueryExportSampleIdsCompleted and
            // EndExportSampleIdsQuery go to the same collectionApp instance, so all three calls
            // work on the one helper. filterSerialNos is passed on here, unlike in
            // BeginExeSearchQuery.
            return collectionApp.BeginExportSampleIdsQuery(sampleTabDetails, condition, type, filterSerialNos);
        }

        public bool IsAsyncQueryExportSampleIdsCompleted()
        {
            return collectionApp.IsAsyncQueryExportSampleIdsCompleted();
        }

        public List<string> EndExportSampleIdsQuery()
        {
            return collectionApp.EndExportSampleIdsQuery();
        }

        public bool PrepareBatchExportSample(string fileName)
        {
            // PrepareBatchExportSample, the two Begin variants and EndBatchExportSamples all go to
            // collectionApp. BeginBatchExportSample takes explicit IDs, and the ByTime variant
            // takes none.
            return collectionApp.PrepareBatchExportSample(fileName);
        }

        public bool BeginBatchExportSample(string[] id, string fileName, SampleExportOptions options)
        {
            return collectionApp.BeginBatchExportSample(id, fileName, options);
        }

        public bool BeginBatchExportSampleByTime(string fileName, SampleExportOptions options)
        {
            return collectionApp.BeginBatchExportSampleByTime(fileName, options);
        }

        public bool EndBatchExportSamples()
        {
            return collectionApp.EndBatchExportSamples();
        }

        /// <summary>
        /// 启动批量导入
        /// </summary>
        public StreamResultType BeginBatchImport(string fileName)
        {
            // Starting an import and polling it both go to collectionApp and both report a
            // StreamResultType.
            return collectionApp.BeginBatchImport(fileName);
        }

        /// <summary>
        /// 轮询批量导入操作
        /// </summary>
        public StreamResultType PollBatchImport()
        {
            return collectionApp.PollBatchImport();
        }

        /// <summary>
        /// 轮询批量审核
        /// </summary>
        public ReportOperateResult PollBatchAudit(string id, string version, List<ReportType> reportTypes)
        {
            return sampleApp.PollBatchAudit(id, version, reportTypes);
        }

        /// <summary>
        /// 发起批量审核
        /// </summary>
        public bool BeginBatchAudit(List<string> ids)
        {
            // Batch audit is split across BeginBatchAudit, PollBatchAudit and EndBatchAudit, all
            // on sampleApp; the end call returns results keyed by sample id.
            return sampleApp.BeginBatchAudit(ids);
        }

        /// <summary>
        /// 结束批量审核
        /// </summary>
        /// <returns>每个样本的各个报告项审核结果</returns>
        public Dictionary<string, ReportOperateResult> EndBatchAudit()
        {
            return sampleApp.EndBatchAudit();
        }

        /// <summary>
        /// 根据微机性调节方式对重检
        /// </summary>
        public List<ParamModel> MicroCorrectParams(string id, List<ParamModel> testParams, List<ParamModel> microParams, MicroCorrectSeries series, List<string> testIds)
        {
            return sampleApp.MicroCorrectParams(id, testParams, microParams, series, testIds);
        }

        /// <summary>
        /// 尝试修改试管的类型
        /// </summary>
        public ReviseTestItemsResult TryReviseTestItems(string id, TestItems testItem, string version)
        {
            return sampleApp.TryReviseTestItems(id, testItem, version);
        }

        /// <summary>
        /// 查询异常样本
        /// </summary>
        public List<AbnormalSampleModel> QueryAbnormalSamples(string analyzerID)
        {
            // The list and the count are separate collectionApp calls, so the count can be read
            // without building the list.
            return collectionApp.QueryAbnormalSamples(analyzerID);
        }

        /// <summary>
        /// 查询异常样本数量
        /// </summary>
        public int QueryAbnormalSamplesCount(string analyzerID)
        {
            return collectionApp.QueryAbnormalSamplesCount(analyzerID);
        }

        /// <summary>
        /// 修改无效ID(如:NoBarcdoe,Oblique)的样本编号
        /// </summary>
        public SampleDispatchDto ModifyInvalidSampleID(string[] ids, string newSampleID)
        {
            // Takes an array of IDs and returns a SampleDispatchDto, while ModifySampleID below
            // works on one id with per-item infos.
            return sampleApp.ModifyInvalidSampleID(ids, newSampleID);
        }

        /// <summary>
        /// 当新ID不为无效ID时,修改未被核对的无效ID的样本,此时可以修改为其他专有错误类型的ID
        /// </summary>
        public ModifySampleIDResult ModifySampleID(string id, ModifySampleIDInfo[] infos, string newSampleID)
        {
            return sampleApp.ModifySampleID(id, infos, newSampleID);
        }

        /// <summary>
        /// 是否无效ID
        /// </summary>
        public bool IsInvalidSampleID(string sampleID)
        {
            return sampleApp.IsInvalidSampleID(sampleID);
        }

        /// <summary>
        /// 获取Sample的LIS通信日志
        /// </summary>
        public string QuerySampleLisLog(string id)
        {
            return sampleApp.QuerySampleLisLog(id);
        }

        /// <summary>
        /// 查询指定样本的冲突的架号和流水号。
        /// </summary>
        public RackFlowNos QueryRackFlowNos(string id)
        {
            return sampleApp.QueryRackFlowNos(id);
        }

        /// <summary>
        /// 查询指定样本ID的样本所在的架或样本匣记录中，有无效ID的样本。
        /// </summary>
        public List<AbnormalSampleModel> QuerySameTubeInvalidSamples(string id)
        {
            return sampleApp.QuerySameTubeInvalidSamples(id);
        }

        /// <summary>
        /// 计算表示预警值的结果
        /// </summary>
        public HintResult CalHintResult(ParamModel model)
        {
            // The high and low marker characters are read from the formatting specification on
            // every call rather than stored in this class. Both characters are then passed to
            // HintResult.CalHintResult together with the model.
            var formating = ApplicationsHelper.GetSampleFormattingSpecification();
            var high = formating.ParamHighChar;
            var low = formating.ParamLowChar;
            return HintResult.CalHintResult(high, low, model);
        }

        public bool BeginSearchQuery()
        {
            // BeginSearchQuery and EndSearchQuery go to collectionApp, the same helper that runs
            // the count and execute queries below.
            return collectionApp.BeginSearchQuery();
        }

        public bool EndSearchQuery()
        {
            return collectionApp.EndSearchQuery();
        }

        public DateTime[] QuerySearschDateTimeRange()
        {
            return collectionApp.QuerySearschDateTimeRange();
        }

        public bool BeginSearchSampleCount(DBQueryCondition condition, SearchType type, List<string> filterSerialNos)
        {
            // The filter serial numbers are forwarded as given; EndSearchSampleCount reads the
            // resulting count from the same collectionApp.
            return collectionApp.BeginSearchSampleCount(condition, type, filterSerialNos);
        }

        public int EndSearchSampleCount()
        {
            return collectionApp.EndSearchSampleCount();
        }

        public bool BeginExeSearchQuery(DBQueryCondition condition, SearchType type, SampleOrderField order, List<string> filterSerialNos)
        {
            // A null condition throws before any branch runs, because the branches below write to
            // it and collectionApp receives it.
            if (null == condition)
            {
                throw new System.ArgumentNullException("condition");
            }

            // The switch rewrites the caller's condition object in place before handing it on;
            // SearchType values not listed leave it unchanged.
            switch (type)
            {
                case SearchType.Advanced:
                    {
                        if (null != condition.EndDateTime)
                        {
                            // Moves the end one day later. An end at midnight of a chosen day
                            // becomes midnight of the next day, so the whole chosen day is
                            // covered. Because the caller's object is changed, calling again with
                            // the same condition moves it another day.
                            condition.EndDateTime = condition.EndDateTime.Value.AddDays(1);
                        }
                        break;
                    }
                case SearchType.Similar:
                    {
                        // Similar search ignores any dates the caller supplied and builds the
                        // window from SearchSampleRange and the current work day.
                        var sampleConfig = ConfigProvider.ReadConfig<SampleManagementConfig>();
                        int offset = sampleConfig.SearchSampleRange;
                        Pair<DateTime, DateTime> workTime = WorkDayHelper.GetActivedTimeRangeOfOneDays(WorkDayHelper.ComputeWorkDay());
                        // Worked example: with SearchSampleRange 3, -offset + 1 is -2, so the
                        // start is two days before the current work day begins. With the end at
                        // that day's end, the window spans three work days including the current
                        // one; with a value of 1 it is only the current work day.
                        condition.StartDateTime = workTime.First.AddDays(-offset + 1);
                        condition.EndDateTime = workTime.Second;
                        // Only this branch copies filterSerialNos into the condition; the last
                        // argument passed to collectionApp is null in every case.
                        condition.FilterIvds = filterSerialNos;
                        break;
                    }
                case SearchType.QCRetrospect:
                    // QCRetrospect uses the condition exactly as given.
                    break;
            }
            return collectionApp.BeginExeSearchQuery(condition, type, order, null);
        }

        public bool IsAsyncQueryCompleted()
        {
            // Checks the query started by BeginExeSearchQuery; EndExeSearchQuery then collects its
            // result from the same collectionApp.
            return collectionApp.IsAsyncQueryCompleted();
        }

        /// <summary>
        /// 查询异步导出数据,是否已完成
        /// </summary>
        public bool IsAsyncExportSampleCompleted()
        {
            return collectionApp.IsAsyncExportSampleCompleted();
        }

        public SampleCollectionModel EndExeSearchQuery()
        {
            return collectionApp.EndExeSearchQuery();
        }

        /// <summary>
        /// 查询结果中涉及到的分析仪
        /// </summary>
        public List<AnalyzerInfo> GetFilterAutoAnalyzers()
        {
            return collectionApp.GetFilterAutoAnalyzers();
        }

        /// <summary>
        /// 查询指定样本的采样位置和架位置。
        /// </summary>
        public List<TubePosition> QueryTubePositions(string sampleID)
        {
            return sampleApp.QueryTubePositions(sampleID);
        }

        /// <summary>
        /// 判断指定的样本是否占据Rack缓存架中的关联Block
        /// </summary>
        public bool HasRackCacheBlock(string sampleID)
        {
            return sampleApp.HasRackCacheBlock(sampleID);
        }

        /// <summary>
        /// 获取图形展示数据类型
        /// </summary>
        public List<GraphDataType> GetGraphDataTypes(List<InstrumentType> instrumentTypes, List<ReportType> reportTypes)
        {
            return sampleApp.GetGraphDataTypes(instrumentTypes, reportTypes);
        }

        /// <summary>
        /// 获取一些特殊项目的图形展示数据类型
        /// </summary>
        public GraphDataType[] GetSpecificClassGraphDataTypes(List<InstrumentType> instrumentTypes, List<ReportType> reportTypes, List<UserGraphClass> graphClass)
        {
            return sampleApp.GetSpecificClassGraphDataTypes(instrumentTypes, reportTypes, graphClass);
        }

        /// <summary>
        /// 查询Lis服务端
        /// </summary>
        public OperateResult RunLisQuery(string id, string version)
        {
            return sampleApp.RunLisQuery(id, version);
        }

        /// <summary> 
        /// 获取支持性能验证的参数
        /// </summary>
        public List<List<string>> GetPerformanceVerifySupportParams(List<ReportType> reportTypes)
        {
            return sampleApp.GetPerformanceVerifySupportParams(reportTypes);
        }

        /// <summary>
        /// 获取高级查询可查询的参数
        /// </summary>
        public List<List<string>> GetAdvanceQuerySupportParams(List<ReportType> reportTypes)
        {
            return sampleApp.GetAdvanceQuerySupportParams(reportTypes);
        }

        /// <summary>
        /// 通过仪器类型筛选报告类型
        /// </summary>
        public Dictionary<InstrumentType, List<ReportType>> GetInstrumentReportTypes(List<InstrumentType> type)
        {
            return sampleApp.GetInstrumentReportTypes(type);
        }

        public string GetMatchSample(SampleTabType sampleTabType, DBQueryCondition condition)
        {
            return collectionApp.GetMatchSample(sampleTabType, condition);
        }

        /// <summary>
        /// 重置观察帧选择
        /// </summary>
        /// <returns></returns>
        public OperateResult ResetWbcObservationFramesSelection(string id, List<string> frameIds)
        {
            return sampleApp.ResetWbcObservationFramesSelection(id, frameIds);
        }

        /// <summary>
        ///  根据病人ID获得最近一次检测的病人信息,可能的结果:没找到返回null；找到返回PatientInfo；发生错误抛异常。
        /// </summary> 
        public PatientInfo GetLatestPatientInfoByPatientID(string patientID)
        {
            return sampleApp.GetLatestPatientInfoByPatientID(patientID);
        }

        /// <summary>
        /// 获取用户自定义的条件查询历史记录。
        /// 目前仅获取了整机版本号相同的历史判定条件，而没有过滤当前登录的操作者的ID.
        /// </summary>
        public List<AdvanceSearchHistoryDto> PrepareUserAdvanceSearchHistory()
        {
            // Reading and updating the search history both go to collectionApp.
            return collectionApp.PrepareUserAdvanceSearchHistory();
        }

        /// <summary>
        /// 更新缓存中或数据库中的自定义查询历史记录。
        /// </summary>
        /// <remarks> changedSearchHistory.History是个有序序列，以客户端提供的顺序为次序.</remarks>
        public bool UpdateUserAdvanceSearchHistory(AdvanceSearchHistoryDto changedSearchHistory)
        {
            return collectionApp.UpdateUserAdvanceSearchHistory(changedSearchHistory);
        }

        /// <summary>
        /// 结果页轮询提示信息是否发生改变的方法
        /// </summary>
        /// <param name="oldVer">没有值表示初次，服务端返回监听最新ID</param>
        public bool PollPrompInfo(string analyzerIdenty, string oldVer)
        {
            // Prompt calls bypass both helpers and use the PromptManageApp singleton, so prompt
            // state is not owned by this instance and is not released by its Dispose.
            return PromptManageApp.Instance.PollPrompInfo(analyzerIdenty, oldVer);
        }

        /// <summary>
        /// 结果页获取提示信息的方法，将当天的提示信息是否发生改变的方法
        /// </summary>
        public int GetTodayPrompCount(string analyzerIdenty)
        {
            return PromptManageApp.Instance.GetTodayPrompCount(analyzerIdenty);
        }

        /// <summary>
        /// 轮询提示信息记录表，并更新缓存
        /// </summary>
        public PromptCollectionModel GetTodayPrompInfos(string analyzerIdenty)
        {
            return PromptManageApp.Instance.GetTodayPrompInfos(analyzerIdenty);
        }

        /// <summary>
        /// 获取过滤当前用户仍可查看的提示信息的总数量的方法
        /// </summary>
        public int GetFilterTotalPrompCount()
        {
            // This is the only prompt call that adds an argument: the current user's ID from
            // GetsCurrentLoginUserId, so the count is filtered per logged-in user.
            return PromptManageApp.Instance.GetFilterTotalPrompCount(GetsCurrentLoginUserId());
        }

        /// <summary>
        /// 将提示信息隐藏的方法。
        /// </summary>
        public bool ClearPrompInfo(List<string> promptIds)
        {
            return PromptManageApp.Instance.ClearPrompInfo(promptIds);
        }

        /// <summary>
        /// 修改样本号操作记录轮询
        /// </summary>
        public bool PollModifyInvalidSampleIDHistories(string analyzerID, string version)
        {
            // Modify-ID history also uses a singleton, OperateHistoriesManageApp.Instance, rather
            // than either helper.
            return OperateHistoriesManageApp.Instance.PollModifyInvalidSampleIDHistories(analyzerID, version);
        }

        /// <summary>
        /// 获取修改样本号操作记录
        /// </summary>
        public ModifyInvalidSampleIDHistoriesModel GetModifyInvalidSampleIDHistories(string analyzerID)
        {
            return OperateHistoriesManageApp.Instance.GetModifyInvalidSampleIDHistories(analyzerID);
        }

        #region IDisposable

        /// <summary>
        /// 用于释放由样本应用操作类和样本匣应用操作类使用的资源。
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            // Returns at once when IsDisposed is already true, so a repeated Dispose does not call
            // into helpers that have already been released.
            if (IsDisposed)
            {
                return;
            }

            // sampleApp.CleanUp runs before sampleApp is disposed. collectionApp is disposed next,
            // and base.Dispose runs last, after both helpers are released.
            sampleApp.CleanUp();
            sampleApp.Dispose();
            collectionApp.Dispose();

            base.Dispose(isDisposing);
        }
        #endregion

    }
}
