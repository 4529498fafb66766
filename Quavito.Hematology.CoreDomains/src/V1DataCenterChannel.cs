/*
 * Sends one Levey-Jennings quality-control setting to the instrument in the V1 native layout,
 * where limits sit in fixed, named fields rather than variable arrays. UpdateQCLJSingalSet copies
 * instrument, material, identifier and count-mode details into a CmdSetQcLjSingleFile. Its limits
 * take one of two shapes: a full parameter table built by ToLjQcParamLimit from the Default
 * channel's list, or, without a Default entry, up to four CRP slots filled by FillCRPLimit. Both
 * shapes end in FillLimit, which finds a parameter by name and either enables the slot with its
 * values or disables it. The handle returns only success or failure, with no reason text.
 */
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;
using DataTransNativeMethods = Quavito.Hematology.Libcommport.DataTransNativeMethods;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// DataCenter V1通道
    /// <para>黑科兼容 - 5分类</para>
    /// </summary>
    class V1DataCenterChannel : DataCenterChannelBase
    {
        #region IDataCenterChannel Members

        /// <summary>
        /// Unlike the common channel, channel type and IVD channel type go into typed fields
        /// instead of reserve strings, and the result carries no reason.
        /// </summary>
        public override ReasonResult UpdateQCLJSingalSet(QCLJSetData data)
        {
            DataTransNativeMethods.CmdSetQcLjSingleFile outData = DataTransNativeMethods.CmdSetQcLjSingleFile.Empty;
            outData.SerialNo = data.QCInstrumentInfo.SerialNo;
            outData.LotNo = data.QCMaterialInfo.LotNo;
            outData.ExpDate = data.QCMaterialInfo.ValidDate.ToString("yyyyMMdd");
            outData.Opearator = data.InputPerson;
            outData.SampleId = data.QCUserIdentifier.SampleID;
            outData.TransNo = data.QCUserIdentifier.LisID;
            outData.Sm = NativeCommportConvertor.ToNativeSampleMode(data.QCCountInfo.SampleMode);
            outData.Bm = NativeCommportConvertor.ToNativeBloodMode(data.QCCountInfo.BloodMode);
            outData.Am = NativeCommportConvertor.ToNativeAnalyzeMode(data.QCCountInfo.AnalyzeMode);
            outData.CurrentNo = data.CurrentNo; //测试次数
            outData.Total = data.Total;
            outData.Useable = data.Useable;
            outData.ChannelType = NativeCommportConvertor.ToNativeChannelType(data.Channels);   //测试类型
            outData.FileNo = data.BatchNo;  //存放LJ文件
            outData.Level = NativeCommportConvertor.ToNativeQcLevel(data.QCMaterialInfo.Level);
            outData.SubType = NativeCommportConvertor.ToNativeQcSubjectType(data.QCMaterialInfo.Source);
            outData.IVDQcChannelType = NativeCommportConvertor.ToNativeIVDQcChannelType(data.QCInstrumentInfo.InstrumentQCChannelType);
            // The Default key takes precedence: when it is present, any CRP channel entries are
            // ignored; when it is absent, only Crp1 to Crp4 are read and every other key is
            // ignored.
            if (data.RefLimits.Count > 0)
            {
                if (data.RefLimits.ContainsKey(CountChannelType.Default))
                {
                    outData.LjQcParamLimit = ToLjQcParamLimit(data.RefLimits[CountChannelType.Default]);
                }
                else
                {
                    // Each CRP slot is filled from the parameter named "Crp" in that channel's own
                    // list, so the four slots never share a value.
                    FillCRPLimit(ref outData.crpChannel1Limit, CountChannelType.Crp1, data.RefLimits);
                    FillCRPLimit(ref outData.crpChannel2Limit, CountChannelType.Crp2, data.RefLimits);
                    FillCRPLimit(ref outData.crpChannel3Limit, CountChannelType.Crp3, data.RefLimits);
                    FillCRPLimit(ref outData.crpChannel4Limit, CountChannelType.Crp4, data.RefLimits);
                }
            }
            ReasonResult ret = ReasonResult.Empty;
            // The && short-circuits, so the handle is not called on an invalid handle and Result
            // is false; Reason keeps its value from ReasonResult.Empty.
            ret.Result = this.IsHandleValid && handle.UpdateQCLJSingalSet(outData);

            return ret;
        }

        /// <summary>
        /// When the channel key is missing the slot is left untouched and keeps whatever
        /// CmdSetQcLjSingleFile.Empty gave it, including its Enable value.
        /// </summary>
        private static void FillCRPLimit(ref DataTransNativeMethods.QcParamLimit limit, CountChannelType channel, Dictionary<CountChannelType, IList<QCParamRefLimit>> refLimits)
        {
            if (refLimits.ContainsKey(channel))
            {
                FillLimit(ref limit, "Crp", refLimits[channel]);
            }
        }
        /// <summary>
        /// 转换为非托管的数据结构
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private static DataTransNativeMethods.LjQcParamLimit ToLjQcParamLimit(IList<QCParamRefLimit> list)
        {
            // Starts from the default struct; each listed field then goes through FillLimit, which
            // always sets its Enable, so a parameter absent from the list ends up disabled with
            // zero values.
            DataTransNativeMethods.LjQcParamLimit limit = default(DataTransNativeMethods.LjQcParamLimit);
            // Lookups use exact, case-sensitive matches against ParamName, so an entry named
            // "Rdwcv" would not fill the "RdwCV" slot and that slot would be disabled.
            FillLimit(ref limit.wbc, "Wbc", list);
            FillLimit(ref limit.rbc, "Rbc", list);
            FillLimit(ref limit.hgb, "Hgb", list);
            FillLimit(ref limit.hct, "Hct", list);
            FillLimit(ref limit.mcv, "Mcv", list);
            FillLimit(ref limit.mch, "Mch", list);
            FillLimit(ref limit.mchc, "Mchc", list);
            FillLimit(ref limit.plt, "Plt", list);
            FillLimit(ref limit.neucount, "NeuCount", list);
            FillLimit(ref limit.lymcount, "LymCount", list);
            FillLimit(ref limit.moncount, "MonCount", list);
            FillLimit(ref limit.eoscount, "EosCount", list);
            FillLimit(ref limit.bascount, "BasCount", list);
            FillLimit(ref limit.neuper, "NeuPercent", list);
            FillLimit(ref limit.lymper, "LymPercent", list);
            FillLimit(ref limit.monper, "MonPercent", list);
            FillLimit(ref limit.eosper, "EosPercent", list);
            FillLimit(ref limit.basper, "BasPercent", list);
            FillLimit(ref limit.rdwcv, "RdwCV", list);
            FillLimit(ref limit.rdwsd, "RdwSD", list);
            FillLimit(ref limit.mpv, "Mpv", list);
            FillLimit(ref limit.pdw, "Pdw", list);
            FillLimit(ref limit.pct, "Pct", list);
            FillLimit(ref limit.plcc, "Plcc", list);
            FillLimit(ref limit.plcr, "Plcr", list);
            FillLimit(ref limit.retcount, "RetCount", list);
            FillLimit(ref limit.retper, "RetPercent", list);
            FillLimit(ref limit.irf, "Irf", list);
            FillLimit(ref limit.lfr, "Lfr", list);
            FillLimit(ref limit.mfr, "Mfr", list);
            FillLimit(ref limit.hfr, "Hfr", list);
            FillLimit(ref limit.nrbccount, "NrbcCount", list);
            FillLimit(ref limit.nrbcper, "NrbcPercent", list);
            FillLimit(ref limit.imgcount, "ImgCount", list);
            FillLimit(ref limit.imgper, "ImgPercent", list);
            FillLimit(ref limit.hfccount, "HfcCount", list);
            FillLimit(ref limit.hfcper, "HfcPercent", list);
            FillLimit(ref limit.rbco, "RbcO", list);
            FillLimit(ref limit.plto, "PltO", list);
            FillLimit(ref limit.plti, "PltI", list);
            FillLimit(ref limit.wbcr, "WbcR", list);
            FillLimit(ref limit.wbcd, "WbcD", list);
            FillLimit(ref limit.wbcb, "WbcB", list);
            FillLimit(ref limit.wbcn, "WbcN", list);
            FillLimit(ref limit.inrcount, "InRCount", list);
            FillLimit(ref limit.inrper, "InRPercent", list);
            FillLimit(ref limit.pdwsd, "PdwSD", list);
            FillLimit(ref limit.ipf, "Ipf", list);
            FillLimit(ref limit.rhe, "Rhe", list);
            FillLimit(ref limit.micro, "MicCount", list);
            FillLimit(ref limit.microper, "MicPercent", list);
            FillLimit(ref limit.macro, "MacCount", list);
            FillLimit(ref limit.macroper, "MacPercent", list);
            FillLimit(ref limit.mrv, "Mrv", list);
            FillLimit(ref limit.crp, "Crp", list);
            FillLimit(ref limit.wbcbf, "WbcBf", list);
            FillLimit(ref limit.rbcbf, "RbcBf", list);
            FillLimit(ref limit.mn, "MnCount", list);
            FillLimit(ref limit.pmn, "PmnCount", list);
            FillLimit(ref limit.mnper, "MnPercent", list);
            FillLimit(ref limit.pmnper, "PmnPercent", list);
            FillLimit(ref limit.tncbf, "TncbfCount", list);
            FillLimit(ref limit.eosbf, "EosbfCount", list);
            FillLimit(ref limit.eosbfper, "EosbfPercent", list);
            FillLimit(ref limit.hfbf, "HfbfCount", list);
            FillLimit(ref limit.hfbfper, "HfbfPercent", list);
            FillLimit(ref limit.rbcbfr, "RbcbfR", list);
            FillLimit(ref limit.neucountbf, "NeuCountbf", list);
            FillLimit(ref limit.neuperbf, "NeuPerbf", list);
            return limit;
        }

        /// <summary>
        /// Fills one native limit slot from the first list entry whose name matches paramName
        /// exactly.
        /// </summary>
        private static void FillLimit(ref DataTransNativeMethods.QcParamLimit limit, string paramName, IList<QCParamRefLimit> list)
        {
            // If the list holds duplicate names, only the first one is used.
            var data = list.FirstOrDefault(p => p.ParamName == paramName);
            if (data == null || !data.RefValue.HasValue || !data.Limit.HasValue)
            {
                // Only Enable is cleared; RefValue, LimitValue and Flag keep whatever the slot
                // already held.
                limit.Enable = false;
            }
            else
            {
                // Values are cast to float, so they are held at single precision in the native
                // structure.
                limit.RefValue = (float)data.RefValue.Value;
                limit.LimitValue = (float)data.Limit.Value;
                limit.Enable = true;
                // The flag comes from the same GetRefLimitFlag that the common channel uses for
                // EditFlag.
                limit.Flag = GetRefLimitFlag(data);
            }
        }
        #endregion
    }
}
