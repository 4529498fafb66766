/*
 * Static helpers that fill a QC batch in place. Settings and material info are plain assignments,
 * FillControlChannels builds the batch's channel list, and FillRefLimits attaches reference limits
 * to those channels. FillRefLimits finds channels by type in batch.Channels, so
 * FillControlChannels must run before it; limits for a type with no matching channel are logged
 * and dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 室内质控批次工厂类。为室内质控批次类创建实例及填充数据。
    /// </summary>
    public class QCBatchFactoryBase
    {
        /// <summary>
        /// 为批次类实例填充批次设置。
        /// </summary>
        internal static void FillQCBatchSettings(
            QCBatchBase batch,
            int batchNo,
            CommonTypes.QCInstrumentInfo instrumentInfo,
            string inputPerson,
            bool isInUse,
            CommonTypes.QCUserIdentifier userIdentifier,
            CommonTypes.QCCountInfo countInfo)
        {
            batch.BatchNo = batchNo;
            batch.InstrumentInfo = instrumentInfo;
            batch.InputPerson = inputPerson;
            // The boolean maps to only two states, InUse or NotUse.
            batch.State = isInUse ? QCBatchState.InUse : QCBatchState.NotUse;
            batch.UserIdentifier = userIdentifier;
            batch.CountInfo = countInfo;
        }

        /// <summary>
        /// 为批次类实例填充质控品信息。
        /// </summary>
        internal static void FillQCSampleInfo(
            QCBatchBase batch,
            CommonTypes.QCMaterialInfo materialInfo)
        {
            batch.MaterialInfo = materialInfo;
        }

        /// <summary>
        /// 为批次类实例填充参考值规则。
        /// </summary>
        internal static void FillRefLimits(QCBatchBase batch, Dictionary<CommonTypes.CountChannelType, IList<CommonTypes.QCParamRefLimit>> refLimits)
        {
            foreach (CommonTypes.CountChannelType ct in refLimits.Keys)
            {
                // The as-cast gives null both for a missing type and for a channel that is not a
                // QCChannel, and either case is skipped; if several channels share a type, only
                // the first gets limits.
                QCChannel channel = batch.Channels.FirstOrDefault(c => c.Type == ct) as QCChannel;
                if (channel == null)
                {
                    Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("QCBatchFactoryBase.FillRefLimits:unexpected channel, batch is {0}, ct is {1}.", batch, ct);
                    continue;
                }

                Func<CommonTypes.QCParamRefLimit, CommonTypes.QCParamRefLimit> convertor = (src) =>
                {
                    // The statuses are set on the object Clone returns, and every stored limit is
                    // marked Modified for both its reference and limit status.
                    CommonTypes.QCParamRefLimit pf = (CommonTypes.QCParamRefLimit)src.Clone();
                    pf.RefStatus = CommonTypes.QCParamRefLimitStatus.Modified;
                    pf.LimitStatus = CommonTypes.QCParamRefLimitStatus.Modified;
                    return pf;
                };

                channel.RefLimits = refLimits[ct].Select(convertor).ToList();
            }
        }

        internal static void FillControlChannels(QCBatchBase batch, IList<CommonTypes.CountChannelType> controlChannels)
        {
            List<IQCChannel> channels = new List<IQCChannel>();
            // A type listed twice still yields a single channel.
            var uniqueChannels = controlChannels.Distinct();
            foreach (CommonTypes.CountChannelType ct in uniqueChannels)
            {
                // Each channel gets a fresh GUID id, the batch as owner and the Control state. The
                // new list replaces any channels the batch already had, along with limits attached
                // to them earlier.
                QCChannel channel = new QCChannel(CommonTypes.GuidCreator.NewGuid().ToString());
                channel.Owner = batch;

                channel.Type = ct;
                channel.State = CommonTypes.QCChannelState.Control;

                channels.Add(channel);
            }

            batch.Channels = channels;
        }
    }
}
