/*
 * Handles the XB and LJ parts of the QC management application: saving XB batch settings, building
 * display models for XB and LJ batches, downloading a Mqi file from the active HCP, answering LJ
 * mode and instrument lookups, and writing user-log entries. Settings go from a QCXBSetModel into
 * a repository batch through a BeginEdit/EndEdit session. Batches that are read back are flattened
 * into lists of channel and point info for the screen. Several methods read shared instance state
 * (currentIVDInfo, currentQCType, currentBatchNo, mqiFile, qcSetTokens), and most of them return
 * null, return empty or do nothing when currentIVDInfo is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    partial class QCManagementApp : ServiceProviderBase, IQCManagementApp
    {
        /// <summary>
        /// 根据model更新到存储单元
        /// </summary>
        /// <returns>true成功，否则失败</returns>
        public bool UpdateXBSet(QCXBSetModel model)
        {
            // In exhibit mode nothing is written and the call reports failure, so no user log
            // entry is made.
            if (ServerMode.Instance.IsExhibitMode)
                return false;
            // 取出原有实体，或者构造新的实体
            IXBQCBatch batch = null;
            // status controls the finally block. Only a true result from Update or Add sets it, so
            // early returns and exceptions leave no user log entry.
            bool status = false;
            QCBatchRepositoryUpdateParts updateRes = default(QCBatchRepositoryUpdateParts);
            try
            {
                // 更新model到实体
                if (!string.IsNullOrEmpty(model.Identifier))
                {
                    // A non-empty Identifier means an existing batch is being edited. If the
                    // repository has no batch with that identifier, the method returns false and
                    // does not create one.
                    batch = this.repsXB.Query(model.Identifier);
                    if (batch == null)
                        return false;
                    // The edits up to EndEdit form one edit session. EndEdit receives the input
                    // person, and the batch is passed to Update only after the session is closed.
                    batch.BeginEdit();
                    // 设置model到实体
                    batch.EditSamplesPerPoint(model.SamplesPerPoint);
                    // The control channel list passed here is always the single Default channel,
                    // tied to BloodRoutine, which matches what the create path below gives a new
                    // batch.
                    batch.EditControlChannels(new System.Collections.Generic.List<CountChannelType>() { CountChannelType.Default }, InstrumentQCChannelType.BloodRoutine, "CD");
                    // Every channel in batch.Channels gets the same RefLimits list from the model.
                    batch.Channels.ForEach((c) => { batch.EditRefLimits(c, model.RefLimits); });  
                    batch.EditCondition(model.Conditions);
                    // Useable is turned into an explicit Use or Unuse call, so the usage state is
                    // written on every save, even when it has not changed.
                    if (model.Useable)
                        batch.Use();
                    else
                        batch.Unuse();
                    batch.EndEdit(model.InputPerson);
                    return status = this.repsXB.Update(batch, out updateRes);
                }
                else
                {
                    // 创建新实体
                    IXBQCBatchFactory factory = XBQCBatchFactory.Instance;
                    // A new batch gets one Default channel whose reference limits are
                    // model.RefLimits, the same shape the edit path sets up.
                    batch = factory.Create(model.QCInstrumentInfo, model.InputPerson, model.Useable,
                       model.SamplesPerPoint,
                       new System.Collections.Generic.List<CountChannelType>() { CountChannelType.Default },
                       new System.Collections.Generic.Dictionary<CountChannelType, System.Collections.Generic.IList<QCParamRefLimit>>() { { CountChannelType.Default, model.RefLimits } },
                       model.Conditions);

                    // The Add result becomes status, so a failed Add is not logged.
                    return status = this.repsXB.Add(batch);
                }
            }
            finally
            {
                if (status)
                {
                    // Add and update write the same log text: the XB menu name, the modify-setting
                    // text and the instrument serial number from model.QCInstrumentInfo.
                    UserLogger.RecordEvent(string.Empty,
                                                                             LogHelper.GetOperatorStr(this.context),
                                                                             LogType.OtherLog,
                                                                             ResManager.GetStrOrId("IDS_MENU_XBQC"),
                                                                             ResManager.GetStrOrId("IDS_LOG_MODIFY_XB_SETTING")
                                                                                    + "," + ResManager.GetStrOrId("IDS_SET_SERIAL_NO") + ":" + model.QCInstrumentInfo.SerialNo,
                                                                             LogHelper.GetAccessLevel(this.context));
                }
            }
        }
        /// <summary>
        /// 获取挟变质控批的model
        /// </summary>
        /// <returns></returns>
        public XBQCBatchModel GetXBQCBatchModel()
        {
            // Without a current instrument there is no serial number to query by.
            if(this.currentIVDInfo == null)
            {
                return null;
            }
            // The XB lookup uses only the current serial number. Channel type None and batch
            // number 0 are passed instead of the current channel and batch number.
            IXBQCBatch batch = (IXBQCBatch)ApplicationsHelper.QueryQCBatch(QCType.XB, this.currentIVDInfo.SerialNo, InstrumentQCChannelType.None, 0);
            if (batch == null)
                return null;
            // needFillParamControlStatus is false, so every point's ParamControlStatus stays null
            // and the empty parameter list is never read.
            return this.FillXBQCBatchModel(batch, false, new System.Collections.Generic.List<string>());
        }

        /// <summary>
        /// Builds an XBQCBatchModel that holds exactly one channel, taken from batch.Channels[0].
        /// The batch must therefore have at least one channel.
        /// </summary>
        private XBQCBatchModel FillXBQCBatchModel(IXBQCBatch batch, bool needFillParamControlStatus, System.Collections.Generic.List<string> qcParams)
        {
            XBQCBatchModel model = new XBQCBatchModel();

            model.QCSetInfo = new QCXBSetModel(batch);

            QCChannelInfo channelInfo = new QCChannelInfo();
            IQCChannel channel = batch.Channels[0];
            channelInfo.State = channel.State;
            channelInfo.Type = channel.Type;

            System.Collections.Generic.List<QCPointInfo> testPointsInfo = new System.Collections.Generic.List<QCPointInfo>();
            // When SelectPoints returns null, the channel gets an empty point list rather than a
            // null one.
            System.Collections.Generic.List<IQCPoint> testPoints = channel.SelectPoints();
            if (null != testPoints)
            {
                QCPointInfo pointInfo;
                foreach (IQCPoint point in testPoints)
                {
                    pointInfo = new QCPointInfo();
                    pointInfo.Identifier = point.Identifier;
                    pointInfo.Time = point.Time;
                    // XB points always get an empty operator, while the LJ path takes the operator
                    // from the point's first test.
                    pointInfo.Operater = string.Empty;
                    pointInfo.ParamResults = point.GetFinalResults();
                    // When requested, control status is computed against the reference limits for
                    // the given parameters in the current parameter unit. Otherwise it is null.
                    pointInfo.ParamControlStatus = needFillParamControlStatus ? Quavito.Hematology.CoreDomains.OutOfControlService.Instance.CalculateControlStatusUseRefLimit(point, qcParams, UnitContext.Instance.CurrentParamUnit) : null;
                    testPointsInfo.Add(pointInfo);
                }
            }

            channelInfo.TestPoints = testPointsInfo;

            // The single channel is wrapped in a list so the model has the same list-shaped
            // ChannelInfo as the LJ models.
            model.ChannelInfo = new System.Collections.Generic.List<QCChannelInfo>() { channelInfo };

            return model;
        }

        /// <summary>
        /// Fetches the QC file with number fileNo from the active HCP, resolves it into a local Mqi
        /// file and parses it into a QC set model. The returned model is never null, and its flags
        /// and a null QcSetModel signal failure.
        /// </summary>
        public QCMqiModel OnLineDownloadMqiFile(string fileNo, InstrumentQCChannelType qcChannelType)
        {
            // Only a single channel type is accepted. A combined type returns a new default
            // QCMqiModel, and the failure is traced.
            if (!Quavito.Hematology.CommonTypes.QCChannelTypeConvertor.CheckIsInstrumentQCChannelTypeSingle(qcChannelType))
            {
                GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.OnLineDownloadMqiFile:fail, instrumentQCChannelType is {0}.", qcChannelType);
                return new QCMqiModel();
            }

            // The environment config supplies the current language, which sets the flag passed to
            // HCPQueryTarget.
            EnvironmentConfig config = Quavito.Hematology.ConfigService.ConfigProvider.ReadConfig<EnvironmentConfig>();

            bool isSuccess = false;
            // 返回模型
            QCMqiModel model = new QCMqiModel();
            // Defaults for a reply in which the query ran: online, DtuError false, no QC set and
            // TimeOut false. The failure branches below change these.
            model.NetState = NetState.OnLine; 
            model.DtuError = false; 
            model.QcSetModel = null;
            model.TimeOut = false;

            try
            {
                // The shared mqiFile field is cleared under a lock on this instance before the
                // download. ResolveMqiCommData later fills it through ref.
                lock (this) { mqiFile = string.Empty; }
                //从主机拿 Mqi文件
                byte[] fileBuffByte = null;
                // The second argument is true whenever the current language is anything other than
                // Chinese. The file bytes come back through fileBuffByte.
                bool queryTargetSuccess = Quavito.Hematology.CoreDomains.HCPActivateService.Instance.ActiveHCP.HCPQueryTarget(fileNo, Quavito.Hematology.Utility.MRLanguageType.Chinese != config.CurrLanguage, out fileBuffByte);
                //错误处理
                if (!queryTargetSuccess)
                {
                    // A failed query is reported to the caller as a timeout.
                    model.TimeOut = true;
                    return model;
                }
                // A successful query that yields null or zero bytes is also reported as a timeout.
                if (fileBuffByte == null || fileBuffByte.Length == 0)
                {
                    model.TimeOut = true;
                    return model;
                }
                // Resolves the raw bytes using the HCP directory and writes into mqiFile the name
                // that GetBytesFromFile reads next.
                HcpDataProcessService.Instance.ResolveMqiCommData(fileBuffByte, Quavito.Hematology.CoreDomains.HCPActivateService.Instance.ActiveHCP.HcpDir, ref mqiFile);
                byte[] fileBuff = GetBytesFromFile(mqiFile);
                // If the resolved file cannot be read, the model returns with TimeOut false and
                // QcSetModel null. isSuccess stays false, so the failure is traced.
                if (null == fileBuff)
                {                    
                    return model;
                }
                // With no current instrument, the file is parsed as if it came from a CRP
                // instrument.
                var insType = this.currentIVDInfo == null ? InstrumentType.CRP : currentIVDInfo.InstrumentType;
                var readMqiResult = ReadMqiFile(fileBuff, insType, qcChannelType);
                model.QcSetModel = readMqiResult.Model; //设置 mqimodel的质控数据
                isSuccess = true;
                return model;
            }
            finally
            {
                // The trace is written only when isSuccess is still false, which covers every
                // early return and any exception in the try block.
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "QCManagementApp.OnLineDownloadMqiFile:fail",new object[0]);
            }
        }

        /// <summary>
        /// 获得仪器质控通道的所有分析模式
        ///  
        /// </summary>
        ///  
        /// <param name="instrumentType">现用仪器</param>
        /// <param name="instrumentQCChannelType">现用仪器某质控通道类型</param>
        /// <returns></returns>
        public List<string> GetLJQcAnalyseModes(InstrumentType instrumentType, InstrumentQCChannelType instrumentQCChannelType)
        {
            // A combined channel type is split into its separate types, and the modes for each
            // part are collected in turn.
            List<string> modesToReturn = new List<string>();

            foreach (InstrumentQCChannelType align in Quavito.Hematology.CommonTypes.QCChannelTypeConvertor.ToSeparateQCChannelType(instrumentQCChannelType)) //如果有WB+CRP，则分拆为两个
            {
                modesToReturn.AddRange(InstrumentService.Instance.GetLJQcAnalyseModes(instrumentType, align));
            }
            // Distinct removes modes that several parts share and keeps first-seen order. For
            // example, parts returning [A, B] and [B, C] give [A, B, C].
            return modesToReturn.Distinct().ToList();
        }

        /// <summary>
        /// 获得仪器质控通道的所有测试模式
        /// </summary>
        /// <param name="instrumentType"></param>
        ///
        /// <param name="instrumentQCChannelType"></param>
        /// <returns></returns>
        public Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(InstrumentType instrumentType, InstrumentQCChannelType instrumentQCChannelType)
        {
            // The channel type is passed through unchanged and is not split here, unlike in
            // GetLJQcAnalyseModes.
            return InstrumentService.Instance.GetLJQcCountModes(instrumentType, instrumentQCChannelType);
        }

        /// <summary>
        /// 获取软件中所有能兼容尽兼容现用仪器的仪器集合
        /// </summary>
        /// <param name="currentCopyIVDQCChannelType">现用仪器质控通道类型</param>
        /// <param name="currentAnalyseMode">现用分析模式</param>
        /// <returns></returns>
        public List<QCDetailInstrumentInfo> GetLJQcCompatibleIVDs(InstrumentQCChannelType currentCopyIVDQCChannelType, string currentAnalyseMode)
        {
            // Without a current instrument there is nothing to compare against, so null is
            // returned rather than an empty list.
            if (this.currentIVDInfo == null)
            {
                return null;
            }
            // The current instrument, the copy channel type, the analyse mode and all analyzers
            // known to AnalyzerActivateService are passed along.
            return InstrumentService.Instance.GetLJQcCompatibleIVDs(this.currentIVDInfo, currentCopyIVDQCChannelType, currentAnalyseMode, AnalyzerActivateService.Instance.Analyzers);
        }

        /// <summary>
        /// 获取质控支持的仪器
        /// </summary>
        /// <returns></returns>
        public List<QCDetailInstrumentInfo> GetQCSupportIvdInfo()
        {
            return QCOperateService.Instance.GetQCSupportIvdInfo();
        }

        /// <summary>
        /// 获取指定仪器的质控信息
        /// </summary>
        /// <param name="serialNo">仪器序列号</param>
        /// <param name="qcChannelType">质控通道类型</param>
        /// <returns></returns>
        public QCDetailInstrumentInfo GetLatestQCInstrumentInfo(string serialNo, InstrumentQCChannelType qcChannelType)
        {
            // The full supported-instrument list is fetched again on every call. Null and empty
            // lists both give null.
            List<QCDetailInstrumentInfo> ivds = GetQCSupportIvdInfo();
            if (ivds == null || ivds.Count == 0)
            {
                return null;
            }
            // A match needs the same serial number and either the exact channel type or a combined
            // type one of whose parts is qcChannelType. If an entry with a combined type splits
            // into two parts, a request for either part matches it. The first match in list order
            // is returned.
            return ivds.FirstOrDefault(ivd => (ivd.SerialNo == serialNo && ivd.InstrumentQCChannelType == qcChannelType) ||
                                                                (ivd.SerialNo == serialNo && QCChannelTypeConvertor.ToSeparateQCChannelType(ivd.InstrumentQCChannelType).Contains(qcChannelType)));
        }

        /// <summary>
        /// 获取指定仪器的质控设置令牌
        /// </summary>
        /// <param name="instrumentSerialNo">仪器序列号</param>
        /// <returns></returns>
        public string GetQcSetToken(string instrumentSerialNo)
        {
            // A serial number with no stored token gives an empty string, not null.
            if (this.qcSetTokens.ContainsKey(instrumentSerialNo))
            {
                return this.qcSetTokens[instrumentSerialNo];
            }
            return string.Empty;
        }

        /// <summary>
        /// Detaches the handlers from the repository batch events and from
        /// ConfigProvider.ConfigUpdated before base disposal, so a disposed instance gets no
        /// further notifications.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            this.repository.BatchAdded -= this.OnBatchAdded;
            this.repository.BatchUpdated -= this.OnBatchUpdated;
            Quavito.Hematology.ConfigService.ConfigProvider.ConfigUpdated -= this.OnConfigUpdated;
            base.Dispose(isDisposing);
        }

        /// <summary>
        /// 根据仪器序列号，获取该仪器质控通道使用中的质控文件号
        /// </summary>
        /// <param name="serialNo">仪器序列号</param>
        /// <param name="qcChannelType">仪器质控通道类型</param>
        /// <returns></returns>
        private int GetLatestQCUseFileNo(string serialNo, InstrumentQCChannelType qcChannelType)
        {
            LatestUseQCFileConfig cfg = null;
            // isSuccess becomes true only once a non-null config has been read. An exception while
            // reading therefore also reaches the trace in finally.
            bool isSuccess = false;
            try
            {
                cfg = Quavito.Hematology.ConfigService.ConfigProvider.ReadConfig<LatestUseQCFileConfig>();
                if (cfg == null)
                {
                    return 1;    //配置为空，返回默认文件号 1
                }
                isSuccess = true;

                List<LatestUseQCFileInfo> infos = new List<LatestUseQCFileInfo>();
                LatestUseQCIVDInfo key;
                // A combined channel type is split, and the stored use info for each separate type
                // is looked up under a serial-number and channel-type key.
                foreach(var AlignQCChanneltype in Quavito.Hematology.CommonTypes.QCChannelTypeConvertor.ToSeparateQCChannelType(qcChannelType)) //如果是WB+CRP，则拆分
                {
                    key = new LatestUseQCIVDInfo(serialNo, AlignQCChanneltype);
                    infos.Add(cfg[key]);
                }

                // The entry with the latest LastestUseTime decides the file number, so for a
                // combined type the part used most recently wins. If no parts were produced, 1 is
                // returned.
                return infos.Count > 0 ? infos.OrderByDescending(f => f.LastestUseTime).ToList()[0].FileNo : 1;
            }
            finally
            {
                Quavito.Hematology.Logger.GenericLogger<Quavito.Hematology.Logger.TraceLogger>.RecordInfoIf(!isSuccess, "QCManagementApp.GetLatestUseFileNo:fail, cfg is {0}, isSuccess is {1}.", cfg, isSuccess);
            }

        }

        /// <summary>
        /// 质控界面上的当前质控批
        /// </summary>
        /// <returns></returns>
        private IQCBatchBase GetCurrentQCBatch()
        {
            // Without a current instrument there is no batch to resolve.
            if (this.currentIVDInfo == null)
            {
                return null;
            }
            // The batch is identified by the current QC type, the instrument's serial number and
            // channel type, and the current batch number.
            return ApplicationsHelper.QueryQCBatch(this.currentQCType, this.currentIVDInfo.SerialNo, this.currentIVDInfo.InstrumentQCChannelType, this.currentBatchNo);
        }

        /// <summary>
        /// 记录修改批的日志
        /// </summary>
        /// <param name="fileNo">质控批的文件号</param>
        /// <param name="info">修改后的信息</param>
        /// <param name="useable">修改后的使用状态</param>
        private void RecordModifyLog(int fileNo, QCMaterialInfo info, bool useable)
        {
            // A null info is traced and nothing is logged.
            if (null == info)
            {
                GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.RecordModifyLog:fail, info is null. ");
                return;
            }
            // fileNo must lie between 1 and MaxLJFileNO() inclusive. For example, 0 or
            // MaxLJFileNO()+1 is traced and skipped.
            if (0 >= fileNo || MaxLJFileNO() < fileNo)
            {
                GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.RecordModifyLog:fail, fileNo is {0}. ", fileNo);
                return;
            }

            QCType type = this.currentQCType;
            string summary = ResManager.GetStrOrId("IDS_QC_MOD_SUMMARY");
            string detail = string.Empty;
            // Only LJ changes reach the user log. For any other current QC type the call only
            // writes a trace.
            if (type != QCType.LJ)
            {
                GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.RecordModifyLog:fail, QCType is not QCType.LJ. ");
                return; 
            }
            // The detail string is filled in this order: LJ menu name, serial number, file number,
            // lot number, localized level text, and yes or no for the usable state.
            detail = string.Format(ResManager.GetStrOrId("IDS_QC_MOD_DETAIL"), ResManager.GetStrOrId("IDS_MENU_LJQC"),
                                                             this.currentIVDInfo.SerialNo,
                                                             fileNo,
                                                             info.LotNo,
                                                             ResManager.GetStrOrId(Quavito.Hematology.CommonTypes.QCMaterialLevelHelper.GetIds(info.Level)),
                                                             useable ? ResManager.GetStrOrId("IDS_YES") : ResManager.GetStrOrId("IDS_NO"));
            UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(this.context), LogType.OtherLog, summary, detail, LogHelper.GetAccessLevel(this.context));
        }

        /// <summary>
        /// 记录删除批质控点的日志
        /// </summary>
        /// <param name="lotNo">批号</param>
        /// <param name="date">质控序列号</param>
        /// <param name="analyzeMode">分析模式</param>
        private void RecordDeleteLog(string lotNo, List<DateTime> date, string analyzeMode)
        {
            // With a null or empty date list there is nothing to report.
            if (date == null || date.Count <= 0)
            {
                return;
            }

            if( this.currentIVDInfo == null)
            {
                return;
            }
            QCType type = this.currentQCType;
            // LJ deletions require a lot number. XB deletions are logged without one.
            if ((type == QCType.LJ) && (string.IsNullOrEmpty(lotNo)))
            {
                return;  // 批号为空
            }

            string summary = ResManager.GetStrOrId("IDS_QC_DEL_SUMMARY");
            System.Text.StringBuilder strDate = new System.Text.StringBuilder();

            // The caller's list is sorted in place before Distinct, so the logged times appear in
            // ascending order with exact duplicates removed.
            date.Sort();
            var distinctDate = date.Distinct();

            foreach (DateTime tmp in distinctDate)
            {
                // Each time is written as short date, a space and short time, followed by a comma.
                // For two distinct times this gives "d1 t1,d2 t2," and the trailing comma is then
                // removed.
                strDate.Append(tmp.ToShortDateString() + " " + tmp.ToShortTimeString());
                strDate.Append(",");
            }

            // 移除最后的逗号
            strDate.Remove(strDate.Length - 1, 1);

            string detail = string.Empty;
            string deviceId = string.Empty;
            // The device label is chosen by channel type: any type with the BloodRoutine flag gets
            // the blood title, exactly CRP gets the CRP label, an A1c channel gets the analyse
            // mode name, and anything else gets the bare serial number.
            if (((this.currentIVDInfo.InstrumentQCChannelType).HasFlag(InstrumentQCChannelType.BloodRoutine))
                || ((this.currentIVDInfo.InstrumentQCChannelType).HasFlag(InstrumentQCChannelType.BloodRoutine))
                )
            {
                deviceId =  string.Format("{0}-{1}", this.currentIVDInfo.SerialNo, ResManager.GetStrOrId("IDS_BLOOD_TYPE_TITLE"));
            }
            else if (this.currentIVDInfo.InstrumentQCChannelType == InstrumentQCChannelType.CRP)
            {
                deviceId = string.Format("{0}-{1}", this.currentIVDInfo.SerialNo, ResManager.GetStrOrId("IDS_SAMPLE_TEST_ITEM_CRP"));
            }
            else if (Quavito.Hematology.CommonTypes.InstrumentQCChannelTypeHelper.IsA1cQCChannel(this.currentIVDInfo.InstrumentQCChannelType))
            {
                // The mode label is added only when analyzeMode is a key in ModeIdsMap. Otherwise
                // the suffix is empty and the label ends in "serial-".
                deviceId = string.Format("{0}-{1}", this.currentIVDInfo.SerialNo, (AnalyzeModeWordsProvider.Instance.ModeIdsMap.ContainsKey(analyzeMode) ? ResManager.GetStrOrId(AnalyzeModeWordsProvider.Instance.ModeIdsMap[analyzeMode]) : string.Empty));
            }
            else
            {
                deviceId = this.currentIVDInfo.SerialNo;
            }

            // The LJ detail includes the current batch number and lot number, while the XB detail
            // has only the device and times. For any other QC type the detail stays empty but the
            // event is still recorded.
            if (type == QCType.LJ)
            {
                detail = string.Format(ResManager.GetStrOrId("IDS_QC_DEL_DETAIL"), ResManager.GetStrOrId("IDS_MENU_LJQC"),
                                                                 deviceId,
                                                                 this.currentBatchNo, 
                                                                 lotNo,
                                                                 strDate.ToString());
            }
            else if (type == QCType.XB)
            {
                detail = string.Format(ResManager.GetStrOrId("IDS_QC_DEL_DETAIL_XB"), ResManager.GetStrOrId("IDS_MENU_XBQC"),
                                                                 deviceId,
                                                                 strDate.ToString());
            }
            UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(this.context), LogType.OtherLog, summary, detail, LogHelper.GetAccessLevel(this.context));
        }

        /// <summary>
        /// Refreshes curLJMultiQCModel for the current instrument, channel type and batch number.
        /// With no current instrument the previous model is kept.
        /// </summary>
        private void UpdateCurLJMultiQCModel()
        {
            if (this.currentIVDInfo == null)
            {
                return;
            }
            ILJQCBatch batch = (ILJQCBatch)ApplicationsHelper.QueryQCBatch(QCType.LJ, this.currentIVDInfo.SerialNo, this.currentIVDInfo.InstrumentQCChannelType, this.currentBatchNo);
            // When no batch exists for the current number, an empty model carrying that batch
            // number is used, so the screen still shows which file number is selected.
            if (batch == null)
                curLJMultiQCModel = CreateEmptyLJMultiQCBatchModel(this.currentBatchNo);
            else
                curLJMultiQCModel = CreateLJMultiQCBatchModel(batch, false, new List<string>());
        }

        /// <summary>
        /// Builds an LJ model whose Channels and AnalyzingChannels lists are converted the same way
        /// and with the same control-status options.
        /// </summary>
        private LJQCBatchModel CreateLJMultiQCBatchModel(ILJQCBatch batch, bool needFillParamControlStatus, List<string> qcParams)
        {
            //检查要创建的批是否不存在
            if (batch == null)
                throw new System.ArgumentNullException("batch");

            LJQCBatchModel mdl = new LJQCBatchModel();

            mdl.QCSetInfo = new QCLJSetModel(batch);
            mdl.ChannelInfo = CreateLJMultiQCChannelInfo(batch.Channels, needFillParamControlStatus, qcParams);
            mdl.AnalyzingChannelInfo = CreateLJMultiQCChannelInfo(batch.AnalyzingChannels, needFillParamControlStatus, qcParams);

            return mdl;
        }

        /// <summary>
        /// 根据通道信息创建 质控通道信息 模型
        /// </summary>
        /// <param name="channels"></param>
        /// <param name="needFillParamControlStatus"></param>
        /// <param name="qcParams"></param>
        /// <returns></returns>
        private List<QCChannelInfo> CreateLJMultiQCChannelInfo(System.Collections.Generic.List<IQCChannel> channels, bool needFillParamControlStatus, List<string> qcParams)
        {
            // Each channel becomes one QCChannelInfo holding its state, type and converted points.
            List<QCChannelInfo> mdl = new List<QCChannelInfo>();
            foreach (IQCChannel channel in channels)
            {
                QCChannelInfo channelInfo = new QCChannelInfo();
                channelInfo.State = channel.State;
                channelInfo.Type = channel.Type;
                channelInfo.TestPoints = CreateLJMultiQCPointsInfo(channel, needFillParamControlStatus, qcParams);
                mdl.Add(channelInfo);
            }

            // Channels are sorted by Type in ascending order, so the output order does not depend
            // on the order of the batch's list.
            mdl.Sort((p, c) => { return p.Type.CompareTo(c.Type); });
            return mdl;
        }

        /// <summary>
        /// 创建某通道的所有质控点的 质控结果
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="needFillParamControlStatus"></param>
        /// <param name="qcParams"></param>
        /// <returns></returns>
        private List<QCPointInfo> CreateLJMultiQCPointsInfo(IQCChannel channel, bool needFillParamControlStatus, List<string> qcParams)
        {
            System.Collections.Generic.List<QCPointInfo> testPointsInfo = new System.Collections.Generic.List<QCPointInfo>();
            System.Collections.Generic.List<IQCPoint> testPoints = channel.SelectPoints();
            if (null != testPoints)
            {
                // The points selected over the whole DateTime range form the subset to show. Each
                // point's Show flag records whether it belongs to that subset.
                var showPoints = channel.SelectPointsForQCByDate(System.DateTime.MinValue, System.DateTime.MaxValue);
                QCPointInfo pointInfo;
                foreach (IQCPoint point in testPoints)
                {
                    pointInfo = new QCPointInfo();
                    pointInfo.Identifier = point.Identifier;
                    pointInfo.Time = point.Time;
                    // The operator comes from the first test of the point, or is empty when the
                    // point has no tests.
                    pointInfo.Operater = point.Tests.Count > 0 ? point.Tests[0].Operater : string.Empty;
                    pointInfo.IsNewBottle = point.IsNewBottle;
                    pointInfo.ParamResults = CreateLJMultiQCFinalResult(point);
                    // Membership is tested with Contains on the returned points, so Show depends
                    // on how IQCPoint instances compare as equal.
                    pointInfo.Show = showPoints !=null && showPoints.Contains(point);
                    pointInfo.ParamControlStatus = needFillParamControlStatus ? Quavito.Hematology.CoreDomains.OutOfControlService.Instance.CalculateControlStatusUseRefLimit(point, qcParams, UnitContext.Instance.CurrentParamUnit) : null;
                    testPointsInfo.Add(pointInfo);
                }
            }
            
            return testPointsInfo;
        }

        /// <summary>
        /// 创建质控点的质控计算结果信息行
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        private List<QCPointParamFinalResult> CreateLJMultiQCFinalResult(IQCPoint point)
        {
            // One final-result row is made per parameter of the first test, in current units. A
            // point with no tests gives an empty list.
            System.Collections.Generic.List<QCPointParamFinalResult> resultInfo = new System.Collections.Generic.List<QCPointParamFinalResult>();
            if (point.Tests.Count > 0)
            {
                IQCTest testResult = point.Tests[0];
                QCPointParamFinalResult finalResults;
                foreach (ParamObject testResultItem in testResult.ResultsInCurrentUnit)
                {
                    // The final result is looked up by parameter name, so the row order follows
                    // the order of the first test's results.
                    finalResults = point.GetFinalResult(testResultItem.Name);
                    resultInfo.Add(finalResults);
                }
            }
            return resultInfo;
        }

        /// <summary>
        /// 获取空的质控批的Model
        /// </summary>
        /// <param name="fileNo">质控批文件号</param>
        /// <returns></returns>
        private LJQCBatchModel CreateEmptyLJMultiQCBatchModel(int fileNo)
        {
            LJQCBatchModel mdl = new LJQCBatchModel();
            // The set info starts from QCLJSetModel.Empty with only BatchNo set to the requested
            // file number. The channel lists stay as the model's defaults.
            mdl.QCSetInfo = QCLJSetModel.Empty;
            mdl.QCSetInfo.BatchNo = fileNo;
            return mdl;
        }
    }
}
