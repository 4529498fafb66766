/*
 * Builds Levey-Jennings quality-control views for the currently selected instrument: batch and set
 * summaries, instrument warning/out-of-control summaries, sample-ID checks and syncing one set to
 * an analyzer. Most queries read the shared currentIVDInfo and pass its serial number plus a query
 * channel type derived from it to the querier or repository, so they need an instrument to be
 * selected first. The constructor wires the LJ repository's add/update events and config updates
 * to handlers of this class. ExportResults turns one batch into delimited export text: one header
 * row, then for each channel a reference row, a limit row, one row per point in the time window,
 * and mean, SD and CV rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading;

using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 质控业务接口实现
    /// </summary>
    internal partial class QCManagementApp : ServiceProviderBase, IQCManagementApp
    {
        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian; every StreamWriter in ExportResults writes
        /// with it.
        /// </summary>
        private readonly Encoding exportEncoding = Encoding.Unicode;
        private bool needUpdateLJSingleGraphModel = true;
        private bool needUpdateLJMonthlyGraphModel = true;
        private string mqiFile = string.Empty;
        /// <summary>
        /// Manual-reset and initially unsignaled: once Set, it stays signaled and releases every
        /// waiter until Reset is called.
        /// </summary>
        private EventWaitHandle mqiFileArrivedEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
        private Dictionary<string, string> qcSetTokens = new Dictionary<string, string>();

        public QCManagementApp(ClientServiceProviderContextBase srcContext)
            : base(srcContext)
        {
            // The base constructor has already received srcContext by the time this check runs.
            if (srcContext == null)
            {
                throw new ArgumentNullException("srcContext");
            }

            this.context = srcContext;
            // The cast throws InvalidCastException if the factory returns an object that does not
            // implement ILJQCBatchRepository.
            this.repository = (ILJQCBatchRepository)RepositoryFactory.GetRepository(typeof(ILJQCBatch));
            this.repository.BatchAdded += this.OnBatchAdded;
            this.repository.BatchUpdated += this.OnBatchUpdated;
            ConfigProvider.ConfigUpdated += this.OnConfigUpdated;
            this.repsXB = (IXBQCBatchRepository)RepositoryFactory.GetRepository(typeof(IXBQCBatch));
        }

        /// <summary>
        /// 获取仪器质控状态
        /// </summary>
        public List<InstrumentQCControlStautsSummary> GetInstumentQCOutOfControlStatus()
        {
            // The service may return null; that null is passed straight through to the caller
            // rather than turned into an empty list.
            var statuses = OutOfControlService.Instance.GetInstrumentControlStatus();
            if (null == statuses)
                return null;

            // Keeps only Warning or LostControl statuses whose action is not Normal; a Warning
            // whose action is Normal is dropped.
            var results = statuses
                .Where(s => (s.InstrumentControlStatus == QCPointControlStatus.Warning || s.InstrumentControlStatus == QCPointControlStatus.LostControl)
                            && s.InstrumentOutOfControlAction != QCOutOfControlStatusAction.Normal)
                .Select(status =>
                {
                    // The display name falls back to the serial number when the instrument name is
                    // null or empty, e.g. name "" and serial "A123" gives "A123".
                    return new InstrumentQCControlStautsSummary(string.IsNullOrEmpty(status.InstrumentName) ? status.InstrumentSerialNo: status.InstrumentName,
                        status.InstrumentControlStatus);  
                }).ToList();

            return results;
        }

        #region Levey-Jennings qc 业务接口

        /// <summary>
        /// 查询批次统计信息
        /// 说明：如果获取信息不成功，可能返回null
        /// </summary>
        public List<QCBatchSummary> QueryLJBatchSummaries()
        {
            // With no instrument selected this returns null, not an empty list, so callers must
            // check for null.
            if (this.currentIVDInfo == null)
            {
                return null;
            }

            var results = LJQCBatchesQuerier.Instance.QueryByInstrument(this.currentIVDInfo.SerialNo, QCChannelTypeConvertor.GetQCChannelTypeOnlyQuery(this.currentIVDInfo));
            return results;
        }

        /// <summary>
        /// 查询实验统计信息
        /// </summary>
        /// <returns>返回值描述同上</returns>
        public List<QCSetSummary> QueryLJSetSummaries()
        {
            if (this.currentIVDInfo == null)
            {
                return null;
            }

            var results = LJQCBatchesQuerier.Instance.QuerySetSummaries(this.currentIVDInfo.SerialNo, QCChannelTypeConvertor.GetQCChannelTypeOnlyQuery(this.currentIVDInfo));
            return results;
        }

        /// <summary>
        /// 查询LJ质控实验统计信息，用于将影向仪器的质控实验同步到当前仪器
        /// 说明：如果获取信息不成功，可能返回null
        /// </summary>
        public List<SyncQCSetSummary> QuerySyncLJSetSummaries()
        {
            // Unlike the two queries above, a missing instrument here is logged and answered with
            // an empty list instead of null.
            if (null == this.currentIVDInfo)
            {
                GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.QuerySyncLJSetSummaries:fail, currentIVD is null 。");
                return new List<SyncQCSetSummary>();
            }

            var results = LJQCBatchesQuerier.Instance.QuerySyncSetSummaries(this.currentIVDInfo.SerialNo, QCChannelTypeConvertor.GetQCChannelTypeOnlyQuery(this.currentIVDInfo));
            return results;
        }

        /// <summary>
        /// 验证扫码测试号，扫码测试号非法返回false
        /// </summary>
        public bool ValidateSampleId(string sampleId, int batchNo, QCMaterialLevel level)
        {
            if ("0" == sampleId)
            { // 空试管
                return false;
            }
            if (null == this.currentIVDInfo)
            {
                return false;
            }

            // The lookup matches the current instrument, its query channel type, the sample ID,
            // batch number and level together.
            var result = this.repository.Query(this.currentIVDInfo.SerialNo, QCChannelTypeConvertor.GetQCChannelTypeOnlyQuery(this.currentIVDInfo), sampleId, batchNo, level);
            // True means the ID is still free: a null or empty match list both count as no
            // conflict, and any existing match makes the ID invalid.
            return result == null || result.Count <= 0;
        }

        /// <summary>
        /// 验证同仪器由计数支路与DIFF支路支持选择的材料是否有相同的测试号（条码号）
        /// </summary>
        public bool IVDDiffQCChannelHasSameSampleId(string sampleId, InstrumentQCChannelType checkQCChannelType, string excludeBatchIdentifier)
        {
            if (null == this.currentIVDInfo)
            {
                return false;
            }

            // Only a single channel flag is accepted; a combined value is logged and treated as no
            // conflict.
            if (!QCChannelTypeConvertor.CheckIsInstrumentQCChannelTypeSingle(checkQCChannelType))
            {
                GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.IVDDiffQCChannelHasSameSampleId:fail, checkQCChannelType is {0}.", checkQCChannelType);
                return false;
            }

            // The query searches the union of the two channels other than the one being checked,
            // e.g. CRP is checked against BloodRoutine | BodyFluid.
            InstrumentQCChannelType otherQCChannelType = InstrumentQCChannelType.None;
            switch (checkQCChannelType)
            {
                case InstrumentQCChannelType.BloodRoutine:
                    otherQCChannelType = InstrumentQCChannelType.BodyFluid | InstrumentQCChannelType.CRP;
                    break;
                case InstrumentQCChannelType.CRP:
                    otherQCChannelType = InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid;
                    break;
                case InstrumentQCChannelType.BodyFluid:
                    otherQCChannelType = InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.CRP;
                    break;
                default:
                    otherQCChannelType = InstrumentQCChannelType.None;
                    break;
            }

            // excludeBatchIdentifier keeps the batch being edited from matching its own sample ID;
            // any positive count means another channel already uses it.
            int count = repository.Query(sampleId, this.currentIVDInfo.SerialNo, otherQCChannelType, excludeBatchIdentifier);
            if (count <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 同步一个实验至仪器
        /// </summary>
        public ReasonResult SyncSingleLJSetToInstrument(SyncQCSetSummary summary)
        {
            // Every early return below yields ReasonResult.Empty, so callers cannot tell exhibit
            // mode, a null summary or a missing analyzer apart from the result alone.
            var result = ReasonResult.Empty;

            if (ServerMode.Instance.IsExhibitMode)
                return result;

            if (null == summary)
            {
                GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.SyncSingleLJSetToInstrument:fail, summary is null 。");
                return result;
            }

            // The analyzer is found by the summary's own instrument serial number, not by
            // currentIVDInfo, so a set can be sent to an instrument other than the selected one.
            var analyzer = AnalyzerActivateService.Instance.GetAnalyzerByInstrumentSerialNo(summary.QCInstrumentInfo.SerialNo);
            if (analyzer == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.SyncSingleLJSetToInstrument:fail, analyzer is null 。");
                return result;
            }

            var model = new QCLJSetModel(summary);
            // The A1c level check must pass before anything is sent; a failed check is returned
            // unchanged and the analyzer is not updated.
            result = this.EnsureA1cQCLevelUnique(model, analyzer);
            if (!result.Result)
            {
                return result;
            }

            // Reference limits are filtered to what the instrument accepts before the model is
            // converted to set data and sent.
            result = analyzer.UpdateLJSet(QCHelper.ToQCLJSetData(FilterToInstrumentRefLimit(model)));
            return result;
        }
        #endregion

        /// <summary>
        /// 生成质控数据的导出文本
        /// </summary>
        private string ExportResults(IQCBatchBase batch, List<string> parameters, Dictionary<string, string> paramUnitDic,
            DateTime srcStart, DateTime srcEnd)
        {
            bool isNeedExportOperator = NeedExportOperator(batch);
            // In the reference and limit rows the operator column gets an empty field only when
            // the batch exports an operator; otherwise ExportNone writes nothing there.
            ExportAction exportOperatorAction = isNeedExportOperator ? (ExportAction)ExportEmpty : ExportNone;
            // Row templates by index: 0 header, 1 reference, 2 limit, 3 one point, 4 mean, 5 SD, 6
            // CV; each supplies the leading columns before the per-parameter fields.
            ExportAction[][] firstLineActions = new ExportAction[][]{
                            new ExportAction[] { ExportEmpty, ExportDateHeader, ExportTimeHeader, ExportOpreatorHeader },
                            new ExportAction[] { ExportReferenceHeader, ExportEmpty, ExportEmpty, exportOperatorAction },
                            new ExportAction[] { ExportLimitHeader, ExportEmpty, ExportEmpty, exportOperatorAction },
                            new ExportAction[] { ExportSN, ExportTestDate, ExportTestTime, ExportOperator },
                            new ExportAction[] { ExportMeanHeader, ExportEmpty, ExportEmpty, ExportEmpty },
                            new ExportAction[] { ExportSDHeader, ExportEmpty, ExportEmpty, ExportEmpty },
                            new ExportAction[] { ExportCVHeader, ExportEmpty, ExportEmpty, ExportEmpty }
                        };

            var channels = batch.AnalyzingChannels;
            List<string> resultTexts = new List<string>();
            // Each chunk of text is written to its own memory stream, flushed and read back, then
            // the chunks are joined in order at the end.
            using (MemoryStream tempMemStream = new MemoryStream())
            {
                // The last argument leaves the memory stream open when the writer is disposed;
                // Flush must run before ReadText so buffered characters reach the stream.
                using (StreamWriter headerWriter = new StreamWriter(tempMemStream, exportEncoding, ExportBufferSize, true))
                {
                    firstLineActions[0].ToList().ForEach(action => action(headerWriter, batch, 0, null));
                    parameters.ForEach(p => ExportParameterHeader(headerWriter, p, paramUnitDic));
                    CsvFileWriter.WriteLineEnd(headerWriter);
                    headerWriter.Flush();
                    resultTexts.Add(ReadText(tempMemStream));

                    // Every channel repeats the full block of reference, limit, point and
                    // statistics rows under the single shared header.
                    foreach (IQCChannel channel in channels)
                    {
                        var refLimits = channel.RefLimitsInCurrentUnit;
                        // Parameters without a configured limit get a default QCParamRefLimit, so
                        // every column stays in the same order as the header.
                        var limits = parameters.Select(p => refLimits.FirstOrDefault(x => x.ParamName == p) ?? new QCParamRefLimit()).ToList();
                        // ToDictionary throws ArgumentException if the parameter list holds the
                        // same name twice.
                        var refLimitDictionary = parameters.ToDictionary(p => p, p => refLimits.FirstOrDefault(x => x.ParamName == p) ?? new QCParamRefLimit());
                        var points = channel.SelectPoints();
                        // The window is half-open: a point at exactly srcEnd is excluded, e.g.
                        // start 08:00 and end 09:00 keeps 08:00 but not 09:00.
                        points = points.Where(pt => pt.Time >= srcStart && pt.Time < srcEnd).ToList();

                        using (MemoryStream refStream = new MemoryStream())
                        using (MemoryStream limitStream = new MemoryStream())
                        using (MemoryStream resultsStream = new MemoryStream())
                        {
                            using (StreamWriter refWriter = new StreamWriter(refStream, exportEncoding, ExportBufferSize, true))
                            using (StreamWriter limitWriter = new StreamWriter(limitStream, exportEncoding, ExportBufferSize, true))
                            using (StreamWriter resultsWriter = new StreamWriter(resultsStream, exportEncoding, ExportBufferSize, true))
                            {
                                firstLineActions[1].ToList().ForEach(action => action(refWriter, batch, 0, null));
                                limits.ForEach(limit => ExportReference(refWriter, limit));
                                CsvFileWriter.WriteLineEnd(refWriter);
                                refWriter.Flush();
                                resultTexts.Add(ReadText(refStream));

                                firstLineActions[2].ToList().ForEach(action => action(limitWriter, batch, 0, null));
                                limits.ForEach(limit => ExportLimit(limitWriter, limit));
                                CsvFileWriter.WriteLineEnd(limitWriter);
                                limitWriter.Flush();
                                resultTexts.Add(ReadText(limitStream));

                                // Sequence numbers restart at 1 for each channel and count only
                                // points inside the window.
                                int no = 0;
                                foreach (IQCPoint pt in points)
                                {
                                    no++;
                                    firstLineActions[3].ToList().ForEach(action => action(resultsWriter, batch, no, pt));
                                    // Each parameter writes two fields per point, the result
                                    // and its high/low flag. The mean, SD and CV rows pad with an
                                    // empty field to keep the same columns.
                                    parameters.ForEach(p => ExportResult(resultsWriter, pt, p, refLimitDictionary));
                                    CsvFileWriter.WriteLineEnd(resultsWriter);
                                }

                                // Mean, SD and CV are computed from the filtered points only, so
                                // they describe the same rows that were exported above them.
                                firstLineActions[4].ToList().ForEach(action => action(resultsWriter, batch, 0, null));
                                var variableRanges = new List<QCParamVariableRange>();
                                foreach (string p in parameters)
                                {
                                    // A parameter missing from paramUnitDic is calculated and
                                    // formatted with an empty unit.
                                    string unit = paramUnitDic.ContainsKey(p) ? paramUnitDic[p] : string.Empty;
                                    var variableRange = QCStatisticsService.Instance.CalculateVariableRange(p, points, unit);
                                    variableRanges.Add(variableRange);
                                    CsvFileWriter.WriteSingleFieldWithoutTrans(resultsWriter, GetExportFmtResult(p, variableRange.Mean, variableRange.Unit), false);
                                    CsvFileWriter.WriteSingleField(resultsWriter, string.Empty, false);
                                }
                                CsvFileWriter.WriteLineEnd(resultsWriter);

                                firstLineActions[5].ToList().ForEach(action => action(resultsWriter, batch, 0, null));
                                // variableRanges is filled in parameter order in the mean loop, so
                                // the SD and CV rows reuse it and keep the same column order
                                // without recalculating.
                                foreach(var r in variableRanges)
                                {
                                    CsvFileWriter.WriteSingleFieldWithoutTrans(resultsWriter, GetExportFmtResult(r.Name, r.SD, r.Unit), false);
                                    CsvFileWriter.WriteSingleField(resultsWriter, string.Empty, false);
                                }
                                CsvFileWriter.WriteLineEnd(resultsWriter);

                                firstLineActions[6].ToList().ForEach(action => action(resultsWriter, batch, 0, null));
                                foreach(var r in variableRanges)
                                {
                                    // CV is formatted without a parameter name or unit, unlike
                                    // mean and SD.
                                    CsvFileWriter.WriteSingleFieldWithoutTrans(resultsWriter, GetExportCVFmtResult(r.CV), false);
                                    CsvFileWriter.WriteSingleField(resultsWriter, string.Empty, false);
                                }
                                CsvFileWriter.WriteLineEnd(resultsWriter);

                                resultsWriter.Flush();
                                resultTexts.Add(ReadText(resultsStream));
                            }
                        }
                    }
                }

                // Chunks are joined with no separator because each one already ends with its own
                // line end.
                return string.Join(string.Empty, resultTexts);
            }
        }
    }
}
