/*
 * Static helpers that connect QC models with domain objects. ToQCLJSetData maps an LJ set model
 * onto a QCLJSetData. GetQChannalPoint turns point identifiers grouped by channel type into the
 * batch's channel and point objects. FillRange and ClearRange write or reset the Low and High
 * bounds of a parameter list from QC reference limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;

namespace Quavito.Hematology.Applications
{
    class QCHelper
    {
        public static QCLJSetData ToQCLJSetData(QCLJSetModel model)
        {
            // A null model gives null rather than an empty set data, so callers need to check the
            // result.
            if (model != null)
            {
                return new QCLJSetData
                {
                    BatchNo = model.BatchNo,
                    QCInstrumentInfo = model.QCInstrumentInfo,
                    QCMaterialInfo = model.QCMaterialInfo,
                    QCCountInfo = model.QCCountInfo,
                    QCUserIdentifier = model.QCUserIdentifier,
                    InputPerson = model.InputPerson,
                    Useable = model.Useable,
                    Channels = model.Channels,
                    RefLimits = model.RefLimits,
                    Total = model.Total,
                    CurrentNo = model.CurrentNo,
                };
            }

            return null;
        }

        public static Dictionary<IQCChannel, IList<IQCPoint>> GetQChannalPoint(IQCBatchBase batch, Dictionary<CountChannelType, List<string>> points)
        {
            Dictionary<IQCChannel, IList<IQCPoint>> dic = new Dictionary<IQCChannel, IList<IQCPoint>>();
            // Null or empty input returns an empty dictionary, never null.
            if (points == null || points.Count <= 0 || batch == null)
            {
                return dic;
            }

            IQCChannel channel = null;
            IQCPoint point = null;

            foreach (var item in points)
            {
                // Channel types the batch lacks are skipped. Each key is a distinct type and a
                // channel has one Type, so no two keys find the same channel and Add never meets a
                // duplicate.
                channel = batch.Channels.FirstOrDefault(c=>c.Type == item.Key);
                if (channel != null)
                {
                    // The entry is created before its points are looked up, so a channel whose
                    // identifiers all miss still appears with an empty list.
                    dic.Add(channel, new List<IQCPoint>());
                    foreach (var p in item.Value)
                    {
                        point = channel.FindPoint(p);
                        if (point != null)
                        {
                            dic[channel].Add(point);
                        }
                    }
                }
            }

            return dic;
        }

        public static void FillRange(List<QCParamRefLimit> limit, Parameters parameters)
        {
            if (limit == null || limit.Count <= 0 || parameters == null || parameters.Count <= 0)
            {
                return;
            }

            ParamObject param = null;
            double low = 0, height = 0;
            foreach (var entry in limit)
            {
                if (entry.HasRefLimit)
                {
                    // Entries without a reference limit, or whose ParamName matches no parameter,
                    // change nothing. Only the first parameter with that name is updated.
                    param = parameters.FirstOrDefault(p => p.Name == entry.ParamName);
                    if (param == null)
                    {
                        continue;
                    }

                    // The bounds are RefValue minus and plus Limit, with the low side clamped at
                    // zero. For example, RefValue 5.0 and Limit 0.5 give 4.5 to 5.5, while
                    // RefValue 0.3 and Limit 0.5 give 0.0 to 0.8.
                    low = entry.RefValue.Value - entry.Limit.Value;
                    low = low < 0.0 ? 0.0 : low;

                    height = entry.RefValue.Value + entry.Limit.Value;

                    param.Low = low;
                    param.High = height;
                }
            }
        }

        public static void ClearRange(Parameters parameters)
        {
            if (parameters == null || parameters.Count <= 0)
            {
                return;
            }

            // Every parameter gets the shared empty value on both bounds, including parameters
            // that FillRange never set.
            var clearValue = ParamConstValues.Instance.EmptyParamValue;
            foreach (var param in parameters)
            {
                param.High = clearValue;
                param.Low = clearValue;
            }
        }
    }
}
