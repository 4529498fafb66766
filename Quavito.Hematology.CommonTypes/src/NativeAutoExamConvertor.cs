/*
 * Converts the application's rack and rerun-policy types to and from the structures of
 * AutoExamChannelNativeMethods, and builds localized messages for a carrier that was unloaded
 * unexpectedly. Policy conversion uses a table read once from attributes on RerunDevicePolicy. A
 * native carrier query becomes a RackOrder, and filled orders go back out as a native
 * acknowledgement. Message text comes from ResManager. The NOIVD reason also uses
 * NativeCommportConvertor to turn the native analyze mode into readable mode names.
 */
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AckQueryCarrierOrders = Quavito.Hematology.Libcommport.AutoExamChannelNativeMethods.AckQueryCarrierOrders;
using EvtCarrierUnmount = Quavito.Hematology.Libcommport.AutoExamChannelNativeMethods.EvtCarrierUnmount;
using NativeCarrierOrder = Quavito.Hematology.Libcommport.AutoExamChannelNativeMethods.CarrierOrder;
using CmdQueryCarrierOrders = Quavito.Hematology.Libcommport.AutoExamChannelNativeMethods.CmdQueryCarrierOrders;
using CarrierUnmountReason = Quavito.Hematology.Libcommport.AutoExamChannelNativeMethods.CarrierUnmountReason;
using CarrierObjective = Quavito.Hematology.Libcommport.AutoExamChannelNativeMethods.CarrierObjective;
using NativeRerunDevicePolicy = Quavito.Hematology.Libcommport.AutoExamChannelNativeMethods.RerunInstrumentPolicy;

namespace Quavito.Hematology.CommonTypes
{
    public static class NativeAutoExamConvertor
    {
        /// <summary>
        /// 转化为穿刺仪器的回冲管理策略
        /// </summary>
        public static NativeRerunDevicePolicy ToNativePolicy(this RerunDevicePolicy policy)
        {
            // A policy with no attribute comes back as the out-of-range native value -1 rather
            // than throwing.
            if (!rerunDevicePolicyAttributes.ContainsKey(policy))
            {
                return (NativeRerunDevicePolicy)(-1);
            }

            return rerunDevicePolicyAttributes[policy].NativePolicy;
        }

        /// <summary>
        /// 从穿刺仪器的回冲策略来获取添加血杯的管理策略
        /// </summary>
        public static RerunDevicePolicy ToPolicy(NativeRerunDevicePolicy policy)
        {
            // Reverse lookup by linear scan: the first policy whose attribute carries the native
            // value wins, and no match gives Invalid.
            foreach (var ckvPair in rerunDevicePolicyAttributes)
            {
                if (ckvPair.Value.NativePolicy == policy)
                {
                    return ckvPair.Key;
                }
            }

            return RerunDevicePolicy.Invalid;
        }

        /// <summary>
        /// 获取异常提示
        /// </summary>
        public static string GetReasonText(this EvtCarrierUnmount evt)
        {
            switch (evt.Reason)
            {
                case CarrierUnmountReason.Carrier_UNMOUNT_REASON_SCANFAIL:
                    return ResManager.GetStrOrId("IDS_RACK_CODE_ERROR_OPERATOR_NOTE");
                case CarrierUnmountReason.Carrier_UNMOUNT_REASON_NOIVD:
                    // The NOIVD message is a template filled with the carrier number and a mode
                    // text. For predilution carriers the mode text is the IDS_LABEL_MODE string.
                    // Otherwise the native mode is converted to internal words, split, each part
                    // localized, and the parts joined with the IDS_KEYBOARD_KEY_NUMPAD_ADD string.
                    var reasontext = ResManager.GetStrOrId("IDS_RACK_UNLOAD_NO_INSTRUMENT_NOTE");
                    var catstr = ResManager.GetStrOrId("IDS_KEYBOARD_KEY_NUMPAD_ADD");
                    var modestr = NativeCommportConvertor.ToAnalyzeMode(evt.AnalyzeMode);
                    var modeModiyStrs = AnalyzeModeWords.SplitMode(modestr).Select(m => ResManager.GetStrOrId(AnalyzeModeWords.GetIds(m))).ToArray();
                    var modestr_ids = (evt.CarrierObjective == CarrierObjective.CARRIER_OBJECTIVE_PREDILUTION) ? ResManager.GetStrOrId("IDS_LABEL_MODE") : string.Join(catstr, modeModiyStrs);

                    return string.Format(CultureInfo.CurrentCulture, reasontext, evt.CarrierNo, modestr_ids);
                default:
                    return ResManager.GetStrOrId("IDS_RACK_NOSTANDARD_OPERATOR_NOTE");
            }
        }
        /// <summary>
        /// 获取操作建议
        /// </summary>
        public static string GetSuggestText(this EvtCarrierUnmount evt)
        {
   
            string tplsug = ResManager.GetStrOrId("IDS_RACK_UNEXPECTED_UNLOAD_POS");
            int previousNo= evt.PreviousNormalCarrierId;

            // A negative PreviousNormalCarrierId means there is no earlier normal carrier, so no
            // position prefix is added. For 3, the prefix is the IDS_RACK_UNEXPECTED_UNLOAD_POS
            // template filled with 3.
            string sugtext = (previousNo < 0 ?  string.Empty : string.Format(CultureInfo.CurrentCulture, tplsug, previousNo));

            switch (evt.Reason)
            {
                case CarrierUnmountReason.Carrier_UNMOUNT_REASON_SCANFAIL:
                    return sugtext + ResManager.GetStrOrId("IDS_RACK_CODE_ERROR_SUGGESTION");
                case CarrierUnmountReason.Carrier_UNMOUNT_REASON_NOIVD:
                    // The NOIVD suggestion leaves out the position prefix.
                    return ResManager.GetStrOrId("IDS_RACK_UNLOAD_NO_INSTRUMENT_SUGGESTION");
                default:
                    return sugtext + ResManager.GetStrOrId("IDS_RACK_CODE_ERROR_SUGGESTION");
            }
        }

        /// <summary>
        /// 转换为管架请求信息
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static RackOrder ToFillingRackOrder(this CmdQueryCarrierOrders cmd)
        {
            // A query names a single carrier, so both range ends are its number. Analysis items
            // start empty for the caller to fill.
            return new RackOrder
            {
                StartRange = cmd.CarrierNo,
                EndRange = cmd.CarrierNo,
                Code = cmd.CarrierCode,
                AnalyseItems = String.Empty,
            };
        }

        /// <summary>
        /// 转换为管架请求信息应答
        /// </summary>
        /// <param name="orders"></param>
        /// <returns></returns>
        public static AckQueryCarrierOrders ToAckCarrierOrders(this IList<RackOrder> orders)
        {
            if (orders == null)
            {
                throw new ArgumentNullException("orders");
            }

            // Each order becomes one native order, and ValidCount is set to the array length, so
            // an empty list gives a count of 0.
            var ordersNative =
                (from o in orders
                 select o.ToNativeCarrierOrder()).ToArray();
            var rst = AckQueryCarrierOrders.Empty;
            rst.ValidCount = ordersNative.Length;
            rst.Orders = ordersNative;
            return rst;
        }

        /// <summary>
        /// 转换管架请求信息
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        private static NativeCarrierOrder ToNativeCarrierOrder(this RackOrder order)
        {
            NativeCarrierOrder ncarrierOrder = NativeCarrierOrder.Empty;
            var startno = order.StartRange;
            var stopno = order.EndRange;
            ncarrierOrder.StartCarrierNo = startno;
            ncarrierOrder.StopCarrierNo = stopno;
            // Native carrier codes are generated from the range numbers by
            // RackCode.ToNormalRackCodeStr. The order's own Code field is not carried over.
            ncarrierOrder.StartCarrierCode = RackCode.ToNormalRackCodeStr(startno);
            ncarrierOrder.StopCarrierCode = RackCode.ToNormalRackCodeStr(stopno);
            ncarrierOrder.AnalyzeMode = NativeCommportConvertor.ToNativeAnalyzeMode(order.AnalyseItems);
            return ncarrierOrder;
        }

        /// <summary>
        /// Filled by the static initializer from the attributes on RerunDevicePolicy's fields,
        /// before any method of this class runs.
        /// </summary>
        private static Dictionary<RerunDevicePolicy, NativeRerunDevicePolicyConvertAttribute> rerunDevicePolicyAttributes
            = ReflectionHelper.ReadStaticAttributes<RerunDevicePolicy, NativeRerunDevicePolicyConvertAttribute>(typeof (RerunDevicePolicy));
    }
}
