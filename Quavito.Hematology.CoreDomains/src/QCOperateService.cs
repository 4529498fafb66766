/*
 * Acts as a singleton bridge between QC records and the domain layer. It reorders per-channel
 * reference limits and variable ranges into a caller-given channel order, and builds QualityInfo
 * from a QC batch. It returns the QC instrument list trimmed to each A1c serial's configured QC
 * channels, and merges display parameters in a fixed descending channel order. GetQCSupportIvdInfo
 * reads A1cQCSupportChannelConfig, which UpdateA1cSupportQCChannel writes under a static lock.
 * Both pass DefaultA1cSupportQCChannel as the default to GetSupportQCChannel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System.Diagnostics;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 质控操作服务Service类
    /// </summary>
    /// <remarks>
    /// 这个类是process和domain交换的桥梁，因为process中显示的是该质控项目的所有记录包括停用和启用的，
    /// 而domain中是没有停用的质控项目的记录的
    /// </remarks>
    public class QCOperateService : IQCOperateService
    {
        /// <summary>
        /// 降序计数通道顺序,降序中包括A1c2
        /// </summary>
        private List<CountChannelType> sequencCountChannelTypes = new List<CountChannelType>()
        {
            CountChannelType.Saa2, CountChannelType.Saa1,CountChannelType.Crp4,CountChannelType.Crp3,CountChannelType.Crp2,CountChannelType.Crp1,CountChannelType.Default
        };

        /// <summary>
        /// Created eagerly when the type is first used, and handed out through Instance.
        /// </summary>
        private static IQCOperateService instance = new QCOperateService();
        /// <summary>
        /// The A1cS-only channel set is passed as the default to GetSupportQCChannel. It is also
        /// unioned into every channel list this class writes back, so A1cS is never dropped by
        /// UpdateA1cSupportQCChannel.
        /// </summary>
        private static readonly InstrumentQCChannelType[] DefaultA1cSupportQCChannel = new InstrumentQCChannelType[]
            {
                InstrumentQCChannelType.A1cS
            };
        /// <summary>
        /// Static, so all config read-modify-write sequences in UpdateA1cSupportQCChannel run one
        /// at a time within this process.
        /// </summary>
        private static Object channelConfigLock = new object();

        /// <summary>
        /// Private, so the only instance is the static one.
        /// </summary>
        private QCOperateService() { }

        /// <summary>
        /// 获取QCOperateService操作类实例
        /// </summary>
        public static IQCOperateService Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// 安计数通道类型对通道结果进行排序，从高到底，如果某个计数类型不存在上下线，则仍然显示计数通道，但是上下线为空
        /// </summary>
        /// <param name="countChannels">计数通道</param>
        /// <param name="targetLimits">目标参考限</param>
        /// <param name="targetRanges">目标范围</param>
        public void FitChannelsResult(List<CountChannelType> countChannels,
            Dictionary<CountChannelType, IList<QCParamRefLimit>> targetLimits,
            Dictionary<CountChannelType, IList<QCParamVariableRange>> targetRanges)
        {
            if (countChannels == null)
            {
                throw new ArgumentNullException("countChannels");
            }

            if (targetLimits == null)
            {
                throw new ArgumentNullException("targetLimits");
            }

            if (targetRanges == null)
            {
                throw new ArgumentNullException("targetRanges");
            }

            // Copies are taken first because both input dictionaries are cleared below. The
            // caller's dictionaries end up holding new List instances of cloned items, not their
            // original IList values.
            Dictionary<CountChannelType, List<QCParamRefLimit>> cloneLimits =
                 targetLimits.Select(t => t).ToDictionary(s => s.Key, s => s.Value.Select(v => (QCParamRefLimit)v.Clone()).ToList());
            Dictionary<CountChannelType, List<QCParamVariableRange>> cloneRanges =
                 targetRanges.Select(t => t).ToDictionary(s => s.Key, s => s.Value.Select(v => (QCParamVariableRange)v.Clone()).ToList());

            // Cleared and refilled in place so the caller sees the result. Keys missing from
            // countChannels are dropped. Example: countChannels [Crp1, Default] with limits for
            // Default, Crp1 and Saa1 leaves Crp1 then Default, and Saa1 is lost. Duplicate
            // channels only overwrite the same key.
            targetLimits.Clear();
            targetRanges.Clear();
            // 记录的质控结果的计数通道顺序不对，需要进行排序，达到界面显示的要求
            countChannels.ForEach(c =>
            {
                if (cloneLimits.ContainsKey(c))
                {
                    targetLimits[c] = cloneLimits[c];
                }
            });
            countChannels.ForEach(c =>
            {
                if (cloneRanges.ContainsKey(c))
                {
                    targetRanges[c] = cloneRanges[c];
                }
            });
        }

        /// <summary>
        /// 获取质控仪器列表
        /// </summary>
        public List<QCDetailInstrumentInfo> GetQCSupportIvdInfo()
        {
            List<QCDetailInstrumentInfo> srcIvdInfo = QCOperateServiceHelper.GetQCSupportIvdInfo();
            // The A1c config is read only when at least one entry uses an A1c QC channel.
            // Otherwise the helper's list is returned untouched.
            if (null != srcIvdInfo.FirstOrDefault(p => p.InstrumentQCChannelType.IsA1cQCChannel()))
            {
                A1cQCSupportChannelConfig config = ConfigProvider.ReadConfig<A1cQCSupportChannelConfig>();
                // One serial can have several channel entries, hence the Distinct below, so each
                // instrument is filtered once.
                var a1cDevices = from device in srcIvdInfo.FindAll(p => InstrumentSerials.A1cSerial.HasInstrument(p.InstrumentType) )
                               select device.SerialNo;

                foreach (var item in a1cDevices.Distinct())
                {
                    // Removes that serial's A1c channel entries that its configured list does not
                    // allow, modifying srcIvdInfo in place.
                    FilterA1cQCSupportIvdInfo(srcIvdInfo, item, config.GetSupportQCChannel(item, DefaultA1cSupportQCChannel.ToList()));
                }
            }

            return srcIvdInfo;
        }

        /// <summary>
        /// Maps analyse modes to QC channels and drops None. It returns true without writing when
        /// the result matches the default set, or is already covered by the stored config.
        /// Otherwise it stores the union with the default set. False means empty input, a failed
        /// update or a non-critical exception. The elapsed time is logged on every path.
        /// </summary>
        public bool UpdateA1cSupportQCChannel(string serialNo, IList<string> analyseModes)
        {
            Stopwatch sw = new Stopwatch();
            try
            {
                sw.Start();
                if (string.IsNullOrEmpty(serialNo) || analyseModes == null || analyseModes.Count <= 0)
                {
                    return false;
                }

                List<InstrumentQCChannelType> analyseChannel =
                    analyseModes.Select(p => InstrumentQCChannelTypeHelper.GetA1cAnalyseModeSupportQcChannel(p)).Except(
                        new InstrumentQCChannelType[] { InstrumentQCChannelType.None }).ToList();
                // If every mode mapped to None, the list is empty. It then reaches the All check
                // below, which is true for an empty list and returns true without writing.
                if (CollectionAdditory.UniqueCollectionEquals(analyseChannel, DefaultA1cSupportQCChannel))
                {
                    return true;
                }

                // Config is re-read inside the lock so the containment check and the write see the
                // same state.
                lock (channelConfigLock)
                {
                    A1cQCSupportChannelConfig a1cCfg = ConfigProvider.ReadConfig<A1cQCSupportChannelConfig>();
                    List<InstrumentQCChannelType> curQcChannels = a1cCfg.GetSupportQCChannel(serialNo, DefaultA1cSupportQCChannel.ToList());
                    if (analyseChannel.All(p => curQcChannels.Contains(p)))
                    {
                        return true;
                    }

                    // The union keeps A1cS in the stored list even when no analyse mode maps to
                    // it.
                    if (!a1cCfg.UpdateQCChannel(serialNo, analyseChannel.Union(DefaultA1cSupportQCChannel).Distinct().ToList()))
                    {
                        return false;
                    }

                    return a1cCfg.UpdateConfig(false);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                // Critical exceptions are rethrown after logging. All others become a false
                // result.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return false;
            }
            finally
            {
                sw.Stop();
                TraceLogger.RecordInfo("QCOperateService.UpdateA1cSupportQCChannel:sw is {0}", sw.ElapsedMilliseconds);
            }
        }

        /// <summary>
        /// 获取质控结果的Qualityinfo质控特性,QualityInfo类为回顾所使用到的类
        /// </summary>
        /// <param name="batch">质控数据</param>
        /// <param name="ivd">质控的仪器</param>
        /// <param name="qctype">QC类型</param>
        /// <returns>QualityInfo类实例,若质控数据为null, 则返回null</returns>
        public QualityInfo GetQualityInfo(IQCBatchBase batch, IIVD ivd, QCType qctype)
        {
            // A null batch yields null rather than an exception. A null ivd only leaves
            // InstrumentId empty.
            if (batch == null)
            {
                return null;
            }

            QCMaterialInfo materialInfo = batch.MaterialInfo;
            QCCountInfo countInfo = batch.CountInfo;
            QCInstrumentInfo instrumentInfo = batch.InstrumentInfo;

            string serialNo = instrumentInfo.SerialNo;

            // BatchNo is formatted with the current culture, so FileNo text can vary with the UI
            // locale.
            QualityInfo qualityInfo = new QualityInfo
            {
                FileNo = batch.BatchNo.ToString(System.Globalization.CultureInfo.CurrentCulture),
                QCType = qctype,
                ValidDateTime = materialInfo.ValidDate,
                InstrumentSerialNo = serialNo,
                InstrumentId = (ivd == null) ? string.Empty : ivd.Name,
                LotNo = materialInfo.LotNo,
                Level = materialInfo.Level,
                SampleMode = countInfo.SampleMode,
                AnalyseMode = countInfo.AnalyzeMode,
                BloodMode = countInfo.BloodMode,
                InstrumentQCChannelType = instrumentInfo.InstrumentQCChannelType
            };

            return qualityInfo;
        }

        /// <summary>
        /// 获取降序显示的质控参数列表
        /// </summary>
        /// <param name="qcParams">待处理的参数列表</param>
        /// <returns>定义后的质控参数列表</returns>
        public List<string> GetSequenceQCDisplayParams(Dictionary<CountChannelType, List<string>> qcParams)
        {
            // Union keeps the first occurrence of each name, so parameters keep the position of
            // the highest channel in sequencCountChannelTypes (Saa2 first, Default last). Example:
            // Saa2 [A, B] and Default [B, C] give [A, B, C]. Channels not in that list are
            // ignored, and a null input gives an empty list.
            List<string> result = new List<string>();
            if (qcParams != null)
            {
                foreach (CountChannelType channelType in sequencCountChannelTypes)
                {
                    if (qcParams.ContainsKey(channelType))
                    {
                        result = result.Union(qcParams[channelType]).ToList();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Entries of other serials and non-A1c channel entries are always kept. An empty allowed
        /// list returns before removing anything, instead of removing all of that serial's A1c
        /// entries.
        /// </summary>
        internal static void FilterA1cQCSupportIvdInfo(List<QCDetailInstrumentInfo> srcIvdInfo, string serialNo, List<InstrumentQCChannelType> a1cQcChannel)
        {
            if (srcIvdInfo == null || srcIvdInfo.Count <= 0)
            {
                return;
            }

            if (string.IsNullOrEmpty(serialNo))
            {
                return;
            }

            if (a1cQcChannel.Count <= 0)
            {
                return;
            }


            srcIvdInfo.RemoveAll(p =>
                {
                    return p.SerialNo == serialNo && p.InstrumentQCChannelType.IsA1cQCChannel() &&
                          !a1cQcChannel.Contains(p.InstrumentQCChannelType);
                }
            );

        }
    }
}
