/*
 * Packs one Levey-Jennings quality-control setting from QCLJSetData into the native common command
 * structure and sends it to the instrument connection through the data-center handle. Scalar
 * details from the instrument, material, sample identifiers and count modes are copied or
 * converted field by field through NativeCommportConvertor. ChannelLimitInfo then turns the
 * per-channel reference-limit dictionary into an array of channel blocks, each holding only the
 * parameters that can be sent. The native reply's status and error text become the returned
 * ReasonResult.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;
using DataTransNativeMethods = Quavito.Hematology.Libcommport.DataTransNativeMethods;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// DataCenter 通用通道
    /// <para>BC-3000 plus支持</para>
    /// <para>BC-3000 Plus IVD支持</para>
    /// </summary>
    class CommonDataCenterChannel : DataCenterChannelBase
    {
        #region IDataCenterChannel Members
        /// <summary>
        /// Builds the command, sends it only when IsHandleValid holds, and returns the native
        /// status and reason; on an invalid handle or an empty reply it returns ReasonResult.Empty.
        /// </summary>
        public override ReasonResult UpdateQCLJSingalSet(QCLJSetData data)
        {
            DataTransNativeMethods.CmdSetCommonQcLjSingleFile outData = DataTransNativeMethods.CmdSetCommonQcLjSingleFile.Empty;
            outData.SerialNo = data.QCInstrumentInfo.SerialNo;
            outData.LotNo = data.QCMaterialInfo.LotNo;
            // The expiry date travels as an eight-character year-month-day string with no
            // separators.
            outData.ExpDate = data.QCMaterialInfo.ValidDate.ToString("yyyyMMdd");
            outData.Opearator = data.InputPerson;
            outData.SampleId = data.QCUserIdentifier.SampleID;
            outData.TransNo = data.QCUserIdentifier.LisID;
            outData.Am = NativeCommportConvertor.ToNativeAnalyzeMode(data.QCCountInfo.AnalyzeMode);
            outData.Sm = NativeCommportConvertor.ToNativeSampleMode(data.QCCountInfo.SampleMode);
            outData.Bm = NativeCommportConvertor.ToNativeBloodMode(data.QCCountInfo.BloodMode);
            outData.Total = data.Total;
            outData.CurrentNo = data.CurrentNo;
            outData.Useable = data.Useable;
            outData.FileNo = data.BatchNo;
            outData.Level = NativeCommportConvertor.ToNativeQcLevel(data.QCMaterialInfo.Level);
            // The QC type is fixed to LJ whatever the input holds.
            outData.QcType = DataTransNativeMethods.QcType.QCTYPE_LJ;
            outData.SubType = NativeCommportConvertor.ToNativeQcSubjectType(data.QCMaterialInfo.Source);
            // The two reserve fields carry the converted channel type and IVD channel type as
            // their numeric enum values in invariant text, so an enum value of 3 is sent as "3".
            outData.Reserve1 = ((int)NativeCommportConvertor.ToNativeChannelType(data.Channels)).ToString(CultureInfo.InvariantCulture);
            outData.Reserve2 = ((int)NativeCommportConvertor.ToNativeIVDQcChannelType(data.QCInstrumentInfo.InstrumentQCChannelType)).ToString(CultureInfo.InvariantCulture);
            // With an empty dictionary, ChannelValidCount and ChannelsLimitInfo keep the values
            // from CmdSetCommonQcLjSingleFile.Empty.
            if (data.RefLimits.Count > 0)
            {
                DataTransNativeMethods.CommonQcChannelLimitInfo[] refLimits = ChannelLimitInfo(data.RefLimits);
                // The count is the number of dictionary keys, so a channel whose parameters were
                // all filtered out still counts and is sent with ValidCount 0.
                outData.ChannelValidCount = refLimits.Length;
                outData.ChannelsLimitInfo = refLimits;
            }

            ReasonResult ret = ReasonResult.Empty;
            if (this.IsHandleValid)
            {
                // The handle is touched only after the validity check, so an unusable connection
                // never reaches the native call.
                var upResult = handle.DataCenterUpdateCommonQCSet(outData);
                if (upResult.HasValue)
                {
                    ret.Result = upResult.Value.St;
                    ret.Reason = upResult.Value.Error;
                }
            }
            return ret;
        }

        /// <summary>
        /// Produces one CommonQcChannelLimitInfo per dictionary key, in the dictionary's
        /// enumeration order, each with its own filtered array of parameter limits.
        /// </summary>
        private static DataTransNativeMethods.CommonQcChannelLimitInfo[] ChannelLimitInfo(Dictionary<CountChannelType, IList<QCParamRefLimit>> refLimits)
        {
            List<DataTransNativeMethods.CommonQcChannelLimitInfo> limitInfos = new List<DataTransNativeMethods.CommonQcChannelLimitInfo>();
            foreach (var item in refLimits.Keys)
            {
                var limitInfo = DataTransNativeMethods.CommonQcChannelLimitInfo.Empty;
                limitInfo.ChannelType = NativeCommportConvertor.ToNativeChannelType(item);
                var limitList = new List<DataTransNativeMethods.CommonQcParamLimit>();
                foreach (var limit in refLimits[item])
                {
                    var name = NativeCommportConvertor.ToNativeParamName(limit.ParamName);
                    // A parameter is kept only if its name converts to a non-empty native name and
                    // both RefValue and Limit are set; three entries with one missing Limit give
                    // ValidCount 2.
                    if (!string.IsNullOrEmpty(name) && limit.RefValue.HasValue && limit.Limit.HasValue)
                    {
                        DataTransNativeMethods.CommonQcParamLimit channel = DataTransNativeMethods.CommonQcParamLimit.Empty;
                        channel.Enable = true;
                        channel.Param = name;
                        channel.Unit = limit.Unit;
                        // Invariant culture keeps the decimal separator a period regardless of the
                        // machine's locale.
                        channel.RefValue = limit.RefValue.Value.ToString(CultureInfo.InvariantCulture);
                        channel.LimitValue = limit.Limit.Value.ToString(CultureInfo.InvariantCulture);
                        // The edit flag comes from the same GetRefLimitFlag used by
                        // V1DataCenterChannel.FillLimit.
                        channel.EditFlag = GetRefLimitFlag(limit);
                        limitList.Add(channel);
                    }
                }
                limitInfo.ValidCount = limitList.Count;
                limitInfo.Limits = limitList.ToArray();
                limitInfos.Add(limitInfo);
            }
            return limitInfos.ToArray();
        }
        #endregion
    }
}
