/*
 * Gives callers group quality-control data for one instrument: the lab's groups, per-lot SDI
 * (accuracy) statistics and per-level PI (precision) statistics. The data is fetched from the
 * active HCP and kept in static caches that all instances share under one lock.
 * SetCurrentInstrument comes first, since the Get methods return an empty list or null while
 * currentSerial is empty. On a cache miss, each Get method asks the HCP for JSON, resolves it
 * through HcpDataProcessService, builds and caches a model, then reads the cache again. The Poll
 * methods report whether a caller's version is stale, and a work-day change empties the precision
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using static EQCTransferHandle.EQCChannelDataDefine;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    internal class GroupQualityManageApp : ServiceProviderBase, IGroupQualityManageApp
    {
        private const int TimeOut = 15000;
        /// <summary>
        /// Lookups, adds, removals and clears on the static caches below take this lock, because
        /// the caches are shared by every instance.
        /// </summary>
        private static object SyncObject = new object();
        /// <summary>
        /// Precision models, matched by serial, QC level and group id. They are cleared on each
        /// work-day change, so the next GetGroupPreciseStat fetches again and builds a model with a
        /// new version.
        /// </summary>
        private static List<GroupPiStatModel> PreciseModels = new List<GroupPiStatModel>();
        /// <summary>
        /// Accuracy models, matched by serial, lot number and group id. In this class an entry is
        /// removed only by PollGroupSdiStat, when the HCP reports an update for its key.
        /// </summary>
        private static List<GroupSdiStatModel> AccuracyModels = new List<GroupSdiStatModel>();
        /// <summary>
        /// Groups for the single serial held in GroupsSerial. Loading another serial's groups
        /// replaces this list, so only one instrument's groups are cached at a time.
        /// </summary>
        private static List<GroupInfo> Groups = new List<GroupInfo>();
        private static string GroupsSerial = string.Empty;
        /// <summary>
        /// Per-instance serial. It is the cache key for lookups and the first argument of each HCP
        /// query.
        /// </summary>
        private string currentSerial = string.Empty;
        private IHCP activeHcp;

        public GroupQualityManageApp(ClientServiceProviderContextBase srcContext)
            : base(srcContext)
        {
            if (srcContext == null)
            {
                throw new ArgumentNullException("srcContext");
            }

            // Read once here. A later activation change in HCPActivateService is not seen by this
            // instance, and while this is null each HCP query counts as failed.
            activeHcp = HCPActivateService.Instance.ActiveHCP;
            WorkDayService.Instance.WorkDayChanged += OnWorkDayChanged;
        }

        protected override void Dispose(bool isDisposing)
        {
            // Removing the handler stops the shared WorkDayService from calling into a disposed
            // instance.
            WorkDayService.Instance.WorkDayChanged -= OnWorkDayChanged;
            base.Dispose(isDisposing);
        }

        #region Private Methods

        /// <summary>
        /// Groups every SDI record across all samples by parameter name, then keeps, for each
        /// parameter, the rows from the 61 days before the date of its latest run. Returns null for
        /// a null stat or empty groupId.
        /// </summary>
        private static GroupSdiStatModel CreateGroupSdiStatModel(HcpGroupStatSdi stat, string groupId)
        {
            if (stat == null || string.IsNullOrEmpty(groupId))
            {
                return null;
            }
            GroupSdiStatModel model = new GroupSdiStatModel();
            model.Serial = stat.Serial;
            model.GroupId = groupId;
            model.LotNo = stat.LotNo;
            model.Version = stat.LotRevision;
            // With no samples the model is returned with Params left null, not an empty list.
            if (stat.QcSamples == null || stat.QcSamples.Count <= 0)
            {
                return model;
            }

            // Keyed by parameter name, so records for the same parameter from different samples
            // end up in one list.
            Dictionary<string, HcpParamModel> dict = new Dictionary<string, HcpParamModel>();
            foreach (HcpQcSample qcSample in stat.QcSamples)
            {
                foreach (SdiAnalyzeRecord record in qcSample.AnalyzeRecords)
                {
                    if (record.HasSdi)
                    {
                        string paraName = record.ParamName;
                        if (!dict.ContainsKey(paraName))
                        {
                            HcpParamModel hcpParamModel = new HcpParamModel();
                            hcpParamModel.ParamName = paraName;
                            // Unit comes from the first record seen for the parameter; later
                            // records do not change it.
                            hcpParamModel.Unit = record.Unit;
                            hcpParamModel.SdiStats = new List<SdiStatModel>();
                            dict.Add(paraName, hcpParamModel);
                        }
                        SdiStatModel sdiModel = new SdiStatModel();
                        sdiModel.AnalyzeTime = qcSample.AnalyzeTime;
                        // A null or non-numeric SDI string makes double.Parse throw. Nothing here
                        // catches it, so the exception reaches the caller of GetGroupSdiStat.
                        sdiModel.SDI = double.Parse(record.SDI, CultureInfo.InvariantCulture);
                        sdiModel.GroupMean = record.GroupMean;
                        sdiModel.GroupSD = record.GroupSD;
                        sdiModel.Result = record.Result;
                        sdiModel.Count = record.Count;
                        sdiModel.Prompt = record.Prompt;
                        dict[paraName].SdiStats.Add(sdiModel);
                    }
                }
            }

            List<HcpParamModel> hcpParams = new List<HcpParamModel>();
            foreach (KeyValuePair<string, HcpParamModel> pair in dict)
            {
                //按照时间进行排序
                List<SdiStatModel> sdiStats = pair.Value.SdiStats.OrderBy(s => s.AnalyzeTime).ToList();
                //获得最近的结果
                SdiStatModel lastSdiStat = sdiStats.Last();
                //保留到最近的近两个月的数据
                if (lastSdiStat != null)
                {
                    // Example: if the latest run is at 14:00 on day D, startDate is midnight of D
                    // minus 61 days. Runs at or after that midnight are kept and earlier ones are
                    // dropped.
                    DateTime startDate = lastSdiStat.AnalyzeTime.Date.AddDays(-61);
                    sdiStats.RemoveAll(s => s.AnalyzeTime < startDate);

                    HcpParamModel hcpParam = new HcpParamModel();
                    hcpParam.ParamName = pair.Value.ParamName;
                    hcpParam.Unit = pair.Value.Unit;
                    hcpParam.SdiStats = sdiStats;

                    hcpParams.Add(hcpParam);
                }
            }
            model.Params = hcpParams;

            return model;
        }

        /// <summary>
        /// Flattens batches, then lots, then precision entries into one row list per parameter
        /// name, keeping only entries whose HasPI is set. Returns null for a null stat, an
        /// unsupported level or an empty groupId.
        /// </summary>
        private static GroupPiStatModel CreateGroupPiStatModel(HcpGroupStatPi stat, QCMaterialLevel level, string groupId)
        {
            if (stat == null || !IsSurportGroupQuality(level) || string.IsNullOrEmpty(groupId))
            {
                return null;
            }

            GroupPiStatModel model = new GroupPiStatModel();
            model.Serial = stat.Serial;
            model.Level = level;
            model.GroupId = groupId;
            // A fresh GUID on every build acts as the version. Two builds of the same data
            // therefore still get different versions.
            model.Vresion = GuidCreator.NewGuid().ToString();

            List<QcBatchPrecesion> batches = stat.Batches;
            // With no batches the model is returned with Params null. Null LotPrecision and
            // Precise lists below are skipped instead of failing.
            if (batches == null || batches.Count <= 0)
            {
                return model;
            }


            Dictionary<string, HcpParamPiModel> dict = new Dictionary<string, HcpParamPiModel>();
            foreach (QcBatchPrecesion batch in batches)
            {
                if (batch.LotPrecision != null)
                {
                    foreach (QcLotPrecesion lotPrecesion in batch.LotPrecision)
                    {
                        if (lotPrecesion.Precise != null)
                        {
                            foreach (Precision precision in lotPrecesion.Precise)
                            {
                                if (precision.HasPI)
                                {
                                    string paraName = precision.Name;
                                    if (!dict.ContainsKey(paraName))
                                    {
                                        HcpParamPiModel piModel = new HcpParamPiModel();
                                        piModel.ParamName = paraName;
                                        piModel.SdiStats = new List<PiStatModel>();
                                        dict.Add(paraName, piModel);
                                    }
                                    PiStatModel sdiModel = new PiStatModel();
                                    sdiModel.LotBatch = batch.Batch;
                                    sdiModel.LotNo = lotPrecesion.LotNo;
                                    sdiModel.Expiry = lotPrecesion.Expiry;
                                    // A null or non-numeric PI string makes double.Parse throw,
                                    // and nothing here catches it.
                                    sdiModel.PI = double.Parse(precision.PI, CultureInfo.InvariantCulture);
                                    sdiModel.GroupSD = precision.GroupSD;
                                    sdiModel.InnerSD = precision.InnerSD;
                                    sdiModel.Count = precision.Count;
                                    sdiModel.Prompt = precision.Prompt;
                                    dict[paraName].SdiStats.Add(sdiModel);
                                }
                            }
                        }
                    }
                }
            }
            // Unlike the SDI path, no time window is applied. Rows stay in the order their
            // batches, lots and entries were visited.
            model.Params = new List<HcpParamPiModel>(dict.Values);

            return model;
        }

        /// <summary>
        /// Only High, Middle and Low take part in group precision. Any other level is rejected by
        /// the Get and Poll methods.
        /// </summary>
        private static bool IsSurportGroupQuality(QCMaterialLevel level)
        {
            return QCMaterialLevel.High == level
                || QCMaterialLevel.Middle == level
                || QCMaterialLevel.Low == level;
        }

        private static QualityControlLevel GetQualityControlLevel(QCMaterialLevel level)
        {
            switch (level)
            {
                case QCMaterialLevel.High:
                    return QualityControlLevel.HIGH;
                case QCMaterialLevel.Middle:
                    return QualityControlLevel.MIDDLE;
                case QCMaterialLevel.Low:
                    return QualityControlLevel.LOW;
                // The only caller, GetGroupPreciseStat, checks IsSurportGroupQuality first, so
                // this class never reaches the default branch.
                default:
                    return QualityControlLevel.HIGH;
            }
        }

        #endregion

        #region IGroupQualityManageApp Members

        public bool SetCurrentInstrument(string serial)
        {
            // An empty serial is refused and the previous serial is kept. The caches need no reset
            // because every lookup includes the serial.
            if (string.IsNullOrEmpty(serial))
            {
                return false;
            }

            currentSerial = serial;
            return true;
        }

        /// <summary>
        /// Returns a copy so callers cannot change the shared list. Once any group is cached for the
        /// current serial, the service is not asked again for that serial.
        /// </summary>
        public List<GroupInfo> GetLabGroups()
        {
            if (string.IsNullOrEmpty(currentSerial))
            {
                return new List<GroupInfo>();
            }

            bool hasCache = false;
            lock (SyncObject)
            {
                // A hit needs a non-empty list stored for the same serial, compared without regard
                // to case. If the last query produced no usable groups, the service is asked again
                // on the next call.
                hasCache = Groups != null && Groups.Count >= 1
                    && string.Equals(GroupsSerial, currentSerial, StringComparison.InvariantCultureIgnoreCase);
            }
            if (hasCache)
            {
                return new List<GroupInfo>(Groups);
            }

            // A null activeHcp and a null response both return an empty list, and the cache is
            // left untouched.
            RespQueryGroups? resp = activeHcp?.QueryLabGroup(currentSerial);
            if (!resp.HasValue)
            {
                return new List<GroupInfo>();
            }

            lock (SyncObject)
            {
                Groups.Clear();
                GroupsSerial = currentSerial;
                foreach (var group in resp.Value.Groups)
                {
                    // Groups without an id are dropped, so a response made only of such groups
                    // leaves the cache empty.
                    if (!string.IsNullOrEmpty(group.GroupID))
                    {
                        Groups.Add(new GroupInfo(group.Name, group.GroupID));
                    }
                }
            }
            return new List<GroupInfo>(Groups);
        }

        /// <summary>
        /// Serves from the cache when it can. Otherwise it queries the HCP, caches the parsed
        /// result and reads it back. Returns null when the serial, lot or group is empty or the
        /// query fails.
        /// </summary>
        public GroupSdiStatModel GetGroupSdiStat(string lotNo, string groupId)
        {
            if (string.IsNullOrEmpty(currentSerial) || string.IsNullOrEmpty(lotNo) || string.IsNullOrEmpty(groupId))
            {
                return null;
            }
            GroupSdiStatModel statModel = GetHcpGroupStatAccuracy(lotNo, groupId);
            if (statModel != null)
            {
                return statModel;
            }
            string json = string.Empty;

            bool successful = activeHcp != null && activeHcp.QueryGroupSdi(currentSerial, lotNo, groupId, out json);
            if (!successful)
            {
                return null;
            }
            var args = new GroupStatArrivedEventArgs(StatResultType.SdiStat, json);
            ProcessGroupAccuracy(args, groupId);
            // Read back from the cache instead of taking ProcessGroupAccuracy's result. If
            // resolving failed or the result carried another serial, nothing was cached and this
            // returns null.
            return GetHcpGroupStatAccuracy(lotNo, groupId);
        }

        public GroupPiStatModel GetGroupPreciseStat(QCMaterialLevel level, string groupId)
        {
            if (string.IsNullOrEmpty(currentSerial) || string.IsNullOrEmpty(groupId) || !IsSurportGroupQuality(level))
            {
                return null;
            }
            GroupPiStatModel statModel = GetHcpGroupStatPrecise(level, groupId);
            if (statModel != null)
            {
                return statModel;
            }
            string json = string.Empty;
            // The UI level enum is turned into the transfer level that QueryGroupPi expects.
            QualityControlLevel qcLevel = GetQualityControlLevel(level);

            bool successful = activeHcp != null && activeHcp.QueryGroupPi(currentSerial, groupId, qcLevel, out json);
            if (!successful)
            {
                return null;
            }

            var args = new GroupStatArrivedEventArgs(StatResultType.PiStat, json);
            ProcessGroupPrecise(args, level, groupId);
            // As with SDI, null comes back when the JSON did not resolve or its serial is not
            // currentSerial.
            return GetHcpGroupStatPrecise(level, groupId);
        }

        /// <summary>
        /// Asks the HCP whether data newer than oldVer exists for the current serial and this lot.
        /// groupId is not sent; it only picks which cached entry to drop.
        /// </summary>
        public bool PollGroupSdiStat(string lotNo, string groupId, string oldVer)
        {
            if (string.IsNullOrEmpty(lotNo) || string.IsNullOrEmpty(groupId))
            {
                return false;
            }

            bool hasUpdate = false;
            hasUpdate = activeHcp != null && activeHcp.PollGroupSdi(currentSerial, lotNo, oldVer);
            if (!hasUpdate)
            {
                return false;
            }

            lock (SyncObject)
            {
                // Dropping the entry makes the next GetGroupSdiStat for this serial, lot and group
                // query the HCP again.
                AccuracyModels.RemoveAll(m =>
                    string.Equals(m.Serial, currentSerial, StringComparison.InvariantCultureIgnoreCase)
                    && string.Equals(m.LotNo, lotNo, StringComparison.InvariantCultureIgnoreCase)
                    && string.Equals(m.GroupId, groupId, StringComparison.InvariantCultureIgnoreCase)
                    );
            }
            return true;
        }

        /// <summary>
        /// Sends no poll to the HCP. It goes through GetGroupPreciseStat, so while a model is
        /// cached the answer depends only on that model's Vresion. After the cache is cleared, the
        /// rebuilt model has a new GUID, so any older oldVer counts as an update. A null model (no
        /// serial, unsupported level, failed query) gives false.
        /// </summary>
        public bool PollGroupPiStat(QCMaterialLevel level, string groupId, string oldVer)
        {
            if (!IsSurportGroupQuality(level) || string.IsNullOrEmpty(groupId))
            {
                return false;
            }

            var model = GetGroupPreciseStat( level, groupId);

            // Example: a caller holding the GUID of the cached model gets false. After a work-day
            // change the model is rebuilt under a new GUID, and the same caller gets true.
            return model != null && !string.Equals(oldVer, model.Vresion,StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion

        #region Business Methods

        /// <summary>
        /// Returns false when the arguments are not an SDI result, the JSON does not resolve, or
        /// the resolved serial is not currentSerial; nothing is cached in those cases. Otherwise
        /// returns true.
        /// </summary>
        private bool ProcessGroupAccuracy(GroupStatArrivedEventArgs e, string groupId)
        {
            if (e == null || e.Stat != StatResultType.SdiStat)
            {
                return false;
            }
            HcpGroupStatSdi stat = null;
            bool resolveSucceed = HcpDataProcessService.Instance.ResolveHcpGroupStatSdi(e.Data, out stat);
            // stat is read only after resolving succeeded, because || stops at the first true
            // operand.
            if (!resolveSucceed || !string.Equals(stat.Serial, currentSerial, StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }
            var model = CreateGroupSdiStatModel(stat, groupId);
            if (model == null)
            {
                // A null model, possible only for an empty groupId, still counts as handled but
                // adds nothing.
                return true;
            }

            lock (SyncObject)
            {
                // Added without checking for an existing match. If two matches exist,
                // GetHcpGroupStatAccuracy returns the first one added.
                AccuracyModels.Add(model);
            }
            return true;
        }

        /// <summary>
        /// Same steps as ProcessGroupAccuracy, but for PI results, with the QC level passed through
        /// to the model.
        /// </summary>
        private bool ProcessGroupPrecise(GroupStatArrivedEventArgs e, QCMaterialLevel level, string groupId)
        {
            if (e == null || e.Stat != StatResultType.PiStat)
            {
                return false;
            }
            HcpGroupStatPi stat = null;
            bool resolveSucceed = HcpDataProcessService.Instance.ResolveHcpGroupStatPi(e.Data, out stat);
            if (!resolveSucceed || !string.Equals(stat.Serial, currentSerial, StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }
            var model = CreateGroupPiStatModel(stat, level, groupId);
            if (model == null)
            {
                return true;
            }

            lock (SyncObject)
            {
                PreciseModels.Add(model);
            }
            return true;
        }

        private GroupPiStatModel GetHcpGroupStatPrecise(QCMaterialLevel level, string groupId)
        {
            GroupPiStatModel statModel = null;
            lock (SyncObject)
            {
                // Returns the first model added for the current serial, level and group, comparing
                // the serial and group id without regard to case.
                statModel = PreciseModels.FirstOrDefault(m =>
                    string.Equals(m.Serial, currentSerial, StringComparison.InvariantCultureIgnoreCase)
                    && m.Level == level
                    && string.Equals(m.GroupId, groupId, StringComparison.InvariantCultureIgnoreCase)
                    );
            }

            return statModel;
        }

        private GroupSdiStatModel GetHcpGroupStatAccuracy(string lotNo, string groupId)
        {
            GroupSdiStatModel statModel = null;

            lock (SyncObject)
            {
                // Returns the first model added for the current serial, lot and group, comparing
                // the strings without regard to case.
                statModel = AccuracyModels.FirstOrDefault(m =>
                    string.Equals(m.Serial, currentSerial, StringComparison.InvariantCultureIgnoreCase)
                    && string.Equals(m.LotNo, lotNo, StringComparison.InvariantCultureIgnoreCase)
                    && string.Equals(m.GroupId, groupId, StringComparison.InvariantCultureIgnoreCase)
                    );
            }

            return statModel;
        }

        /// <summary>
        /// Only precision models are cleared; cached accuracy models and groups remain. Because the
        /// list is static, one instance's handler clears it for all instances.
        /// </summary>
        private void OnWorkDayChanged(object sender, EventArgs e)
        {
            lock (SyncObject)
            {
                PreciseModels.Clear();
            }
        }

        #endregion

        #region Event Handling Methods

        /// <summary>
        /// Handler signature for GroupStatArrivedEventArgs, the argument type that
        /// ProcessGroupAccuracy and ProcessGroupPrecise take.
        /// </summary>
        public delegate void GroupStatArrivedEventHandler(object sender, GroupStatArrivedEventArgs e);

        #endregion
    }
}
