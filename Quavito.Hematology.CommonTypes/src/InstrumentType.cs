/*
 * Lists the instrument model codes exchanged through the data contract, and uses the attributes on
 * each value as a per-model capability table. Those attributes record dispatch and QC status sync
 * flags, resource keys with a classify parent, the native data transfer library flag and native
 * type, consistency IVD groups, analyze mode groups, parameter version, QC support and three QC
 * channel group arrays. A lookup of an attribute on a value returns only what that value carries.
 * MC80 to MC120I, the two 24-member BC7M blocks and 87 to 90 carry only [EnumMember], so such
 * lookups find nothing for them. Most decorated values pass None as the classify parent, but
 * InternationalBC6800 and BC6900 pass InternalBC6800, and the last three add
 * InstrumentCategory.BloodCell as a fourth argument. Because [EnumMember] has no Value anywhere,
 * serialized data holds member names, while any cast from an integer depends on the explicit
 * numbers. Renaming a member or renumbering one therefore changes behaviour.
 */
using System.Runtime.Serialization;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 仪器类型
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public enum InstrumentType
    {
        /// <summary>
        /// 无
        /// </summary>
        [EnumMember]
        None = 0,

        /// <summary>
        /// BC-6800仪器
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = false)]
        [InstrumentClassify("IDS_SET_6800_SERIES", "IDS_SET_6800_SERIES", InstrumentType.None)]
        [NativeDataTransLibrary(false)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine }, true)]
        [InstrumentParaVersion(ParaVersion.BC6800ParaV1)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine })]
        InternalBC6800 = 1,

        /// <summary>
        /// BC-6800仪器
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = false)]
        [InstrumentClassify("IDS_SET_6800_SERIES", "IDS_SET_6800_SERIES", InstrumentType.InternalBC6800)]
        [NativeDataTransLibrary(false)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine }, true)]
        [InstrumentParaVersion(ParaVersion.BC6800ParaV3)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid })]
        InternationalBC6800 = 2,

        /// <summary>
        /// BC-6900仪器
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = false)]
        [InstrumentClassify("IDS_SET_6800_SERIES", "IDS_SET_6800_SERIES", InstrumentType.InternalBC6800)]
        [NativeDataTransLibrary(false)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine }, true)]
        [InstrumentParaVersion(ParaVersion.BC6800ParaV2)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid })]
        BC6900 = 3,

        /// <summary>
        /// BC-6000仪器（编码3，4）
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_6000", "IDS_SET_6000", InstrumentType.None)]
        [NativeDataTransLibrary(false)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_6000)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid })]
        BC6000 = 4,

        /// <summary>
        /// BC-6000PLUS仪器（编码101，102）
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_6000_PLUS", "IDS_SET_6000_PLUS", InstrumentType.None)]
        [NativeDataTransLibrary(false)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_6000PLUS)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid })]
        BC6000Plus = 5,

        /// <summary>
        /// BC-6100仪器（编码112）
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_6100", "IDS_SET_6100", InstrumentType.None)]
        [NativeDataTransLibrary(false)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_6100)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid })]
        BC6100 = 6,

        /// <summary>
        /// BC-6100PLUS仪器（编码122）
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_6100_PLUS", "IDS_SET_6100_PLUS", InstrumentType.None)]
        [NativeDataTransLibrary(false)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_6100PLUS)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid })]
        BC6100Plus = 7,

        /// <summary>
        /// BC-6200仪器（编码132，133）
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_6200", "IDS_SET_6200", InstrumentType.None)]
        [NativeDataTransLibrary(false)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_6200)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid })]
        BC6200 = 8,

        /// <summary>
        /// CRP
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_CRP", "IDS_SET_CRP", InstrumentType.None)]
        [NativeDataTransLibrary(false)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_CRP)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.CRP)]
        [CrpCorrectedAttritute(false)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.Crp }, true)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.CRP }, new InstrumentQCChannelType[] { InstrumentQCChannelType.CRP }, new InstrumentQCChannelType[] { InstrumentQCChannelType.CRP })]
        CRP = 9,

        /// <summary>
        /// 血涂片仪器
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = false)]
        [InstrumentClassify("IDS_SET_SMEAR", "IDS_SET_SMEAR", InstrumentType.None)]
        [NativeDataTransLibrary(false)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.None)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.Smear }, true)]
        [InstrumentSupportQC(false)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.None }, new InstrumentQCChannelType[] { InstrumentQCChannelType.None }, new InstrumentQCChannelType[] { InstrumentQCChannelType.None })]
        Smear = 10,

        /// <summary>
        /// BC-6800Plus仪器（编码231，234）
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_6800_PLUS", "IDS_SET_6800_PLUS", InstrumentType.None)]
        [NativeDataTransLibrary(false)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_6800PLUS)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid })]
        BC6800Plus = 11,

        /// <summary>
        /// 血涂片扫描仪器
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = false, IsSupportSyncQCControlStatus = false)]
        [InstrumentClassify("IDS_HEMA_VISION", "IDS_HEMA_VISION", InstrumentType.None)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.Scanning }, true)]
        HemaSlideScanner = 12,

        /// <summary>
        /// BC-7500B仪器（编码142，143）
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7500B", "IDS_SET_7500B", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_7500)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid })]
        BC7500B = 13,

        /// <summary>
        /// BC-7500N仪器（编码152，153）
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7500N", "IDS_SET_7500N", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_7500N)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid })]
        BC7500N = 14,      

        /// <summary>
        /// BC-7500R仪器（编码172，173）
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7500R", "IDS_SET_7500R", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_7500R)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid })]
        BC7500R = 15,

        /// <summary>
        /// BC-7500NR（编码192，193）
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7500NR", "IDS_SET_7500NR", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_7500NR)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid })]
        BC7500NR = 16,

		/// <summary>
        /// BC-7500CRP仪器（编码242， 243， 252， 253）
        /// </summary>
		[EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7500CRP", "IDS_SET_7500CRP", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_7500CRP)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine, ConsistencyIVDType.CRP)]
        [CrpCorrectedAttritute(true)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine, AnalyzeModeGroup.Crp }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.CRP, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP })]
        BC7500CRP = 17,

        /// <summary>
        /// BC-7500N_CRP仪器（编码301，302）
        /// </summary>
		[EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7500N_CRP", "IDS_SET_7500N_CRP", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_7500NCRP)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine, ConsistencyIVDType.CRP)]
        [CrpCorrectedAttritute(true)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine, AnalyzeModeGroup.Crp }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.CRP, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP })]
        BC7500NCRP = 18,

        /// <summary>
        /// BC-7500R_CRP仪器（编码303，304）
        /// </summary>
		[EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7500R_CRP", "IDS_SET_7500R_CRP", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_7500RCRP)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine, ConsistencyIVDType.CRP)]
        [CrpCorrectedAttritute(true)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine, AnalyzeModeGroup.Crp }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.CRP, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP })]
        BC7500RCRP = 19,

        /// <summary>
        /// BC-7500NR_CRP仪器（编码332，333）
        /// </summary>
		[EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7500NR_CRP", "IDS_SET_7500NR_CRP", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_7500NRCRP)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine, ConsistencyIVDType.CRP)]
        [CrpCorrectedAttritute(true)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine, AnalyzeModeGroup.Crp }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.CRP, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP })]
        BC7500NRCRP = 20,

        /// <summary>
        /// H50仪器
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = false)]
		[InstrumentClassify("IDS_SET_HBA1C_H50", "IDS_SET_HBA1C_H50", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_H50)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.None)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.A1c }, true)]
        [InstrumentParaVersion(ParaVersion.H50ParaV1)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.A1cS, InstrumentQCChannelType.A1cE, InstrumentQCChannelType.A1cV }, new InstrumentQCChannelType[] { InstrumentQCChannelType.A1cS, InstrumentQCChannelType.A1cE, InstrumentQCChannelType.A1cV }, new InstrumentQCChannelType[] { InstrumentQCChannelType.A1cS, InstrumentQCChannelType.A1cE, InstrumentQCChannelType.A1cV })]
        H50 = 21,

        /// <summary>
        /// CV80扫描仪
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = false, IsSupportSyncQCControlStatus = false)]
        [InstrumentClassify("IDS_CV_SLIDER_NAME", "IDS_CV_SLIDER_NAME", InstrumentType.None)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.Scanning }, false)]
        CVSlideScanner = 22,

        /// <summary>
        /// BC-7500B_CS仪器（编码362，363）
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7500B_CS", "IDS_SET_7500B_CS", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMEMT_7500BCS)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine, ConsistencyIVDType.CRP)]
        [CrpCorrectedAttritute(true)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine, AnalyzeModeGroup.Crp, AnalyzeModeGroup.Saa }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.CRP, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP })]
        BC7500BCS = 23,

        /// <summary>
        /// BC-7500N_CS仪器（编码402，403）
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7500N_CS", "IDS_SET_7500N_CS", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_7500NCS)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine, ConsistencyIVDType.CRP)]
        [CrpCorrectedAttritute(true)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine, AnalyzeModeGroup.Crp, AnalyzeModeGroup.Saa }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.CRP, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP })]
        BC7500NCS = 24,

        /// <summary>
        /// BC-7500R_CS仪器（编码412，413）
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7500R_CS", "IDS_SET_7500R_CS", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_7500RCS)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine, ConsistencyIVDType.CRP)]
        [CrpCorrectedAttritute(true)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine, AnalyzeModeGroup.Crp, AnalyzeModeGroup.Saa }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.CRP, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP })]
        BC7500RCS = 25,

        /// <summary>
        /// BC-7500NR_CS仪器（编码422，423）
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7500NR_CS", "IDS_SET_7500NR_CS", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_7500NRCS)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine, ConsistencyIVDType.CRP)]
        [CrpCorrectedAttritute(true)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine, AnalyzeModeGroup.Crp, AnalyzeModeGroup.Saa }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.CRP, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP })]
        BC7500NRCS = 26,      

        /// <summary>
        /// BC-7300B_CRP仪器（编码361，362）
        /// </summary>
		[EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7300B_CRP", "IDS_SET_7300B_CRP", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_7300BCRP)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine, ConsistencyIVDType.CRP)]
        [CrpCorrectedAttritute(true)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine, AnalyzeModeGroup.Crp }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.CRP, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP })]
        BC7300BCRP = 27,

        /// <summary>
        /// BC-7300N_CRP仪器（编码382，383，432， 433）
        /// </summary>
		[EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7300N_CRP", "IDS_SET_7300N_CRP", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_7300NCRP)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine, ConsistencyIVDType.CRP)]
        [CrpCorrectedAttritute(true)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine, AnalyzeModeGroup.Crp }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.CRP, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP })]
        BC7300NCRP = 28,

        /// <summary>
        /// BC-7300R_CRP仪器（编码352，353）
        /// </summary>
		[EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7300R_CRP", "IDS_SET_7300R_CRP", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_7300RCRP)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine, ConsistencyIVDType.CRP)]
        [CrpCorrectedAttritute(true)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine, AnalyzeModeGroup.Crp }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.CRP, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP })]
        BC7300RCRP = 29,

        /// <summary>
        /// BC-7300NR_CRP仪器（编码442， 443）
        /// </summary>
		[EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7300NR_CRP", "IDS_SET_7300NR_CRP", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_7300NRCRP)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine, ConsistencyIVDType.CRP)]
        [CrpCorrectedAttritute(true)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine, AnalyzeModeGroup.Crp }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.CRP, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP })]
        BC7300NRCRP = 30,

        /// <summary>
        /// BC-7300N_CS仪器（编码462， 463）
        /// </summary>
		[EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7300N_CS", "IDS_SET_7300N_CS", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_7300NCS)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine, ConsistencyIVDType.CRP)]
        [CrpCorrectedAttritute(true)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine, AnalyzeModeGroup.Crp, AnalyzeModeGroup.Saa }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.CRP, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP })]
        BC7300NCS = 31,

        /// <summary>
        /// BC-7300NR_CS仪器（编码492， 493）
        /// </summary>
		[EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7300NR_CS", "IDS_SET_7300NR_CS", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_7300NRCS)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine, ConsistencyIVDType.CRP)]
        [CrpCorrectedAttritute(true)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine, AnalyzeModeGroup.Crp, AnalyzeModeGroup.Saa }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.CRP, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP })]
        BC7300NRCS = 32,

         /// <summary>
        /// BC-7600N_CS仪器（编码992， 993）
        /// </summary>
		[EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7600N_CS", "IDS_SET_7600N_CS", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_7600NCS)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine, ConsistencyIVDType.CRP)]
        [CrpCorrectedAttritute(true)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine, AnalyzeModeGroup.Crp, AnalyzeModeGroup.Saa }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.CRP, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP })]
        BC7600NCS = 33,

        /// <summary>
        /// BC-7600NR_CS仪器（编码1002， 1003）
        /// </summary>
		[EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_7600NR_CS", "IDS_SET_7600NR_CS", InstrumentType.None)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_7600NRCS)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine, ConsistencyIVDType.CRP)]
        [CrpCorrectedAttritute(true)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine, AnalyzeModeGroup.Crp, AnalyzeModeGroup.Saa }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.CRP, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid, InstrumentQCChannelType.CRP })]
        BC7600NRCS = 34,

        /// <summary>
        /// mc-80
        /// </summary>
        [EnumMember]
        MC80 = 35,

        /// <summary>
        /// mc-80h
        /// </summary>
        [EnumMember]
        MC82 = 36,

        /// <summary>
        /// mc-100i
        /// </summary>
        [EnumMember]
        MC100I = 37,

        /// <summary>
        /// mc-120i
        /// </summary>
        [EnumMember]
        MC120I = 38,
		
        /// <summary>
        /// First of the 24 INTERNAL members, numbered 39 to 62. Unlike the models above, these
        /// carry only [EnumMember]. They have no Instrument, InstrumentClassify,
        /// NativeDataTransLibrary, NativeDataTransInstrumentType, ConsistencyGroupIVDType,
        /// InstrumentAnalyzeMode, InstrumentParaVersion or QC attributes, so a read of any of those
        /// attributes for these values finds none. [EnumMember] has no Value here, so the data
        /// contract serializer writes the member name. Renaming any member therefore changes what
        /// is sent and what older readers accept.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_B_OV = 39,		
        /// <summary>
        /// The block is made of four letter groups (B, S, R, BPLUS) of six members each. Each group
        /// lists plain, CRP and CS with OV, then the same three with AT. A value is 39, plus 6
        /// times the group index, plus 3 for AT, plus 0, 1 or 2 for plain, CRP or CS. This member
        /// is 39 + 0 + 0 + 1 = 40.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_B_CRP_OV = 40,		
        /// <summary>
        /// B group, OV half, CS variant: 39 + 0 * 6 + 0 + 2 = 41. It is the last OV member of the B
        /// group. Its AT partner is 41 + 3 = 44 and its INTERNATIONAL twin is 41 + 24 = 65. Like
        /// the other members of this block, it has no capability attributes.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_B_CS_OV = 41,		
        /// <summary>
        /// First AT member of the B group: 39 + 0 * 6 + 3 + 0 = 42. Its CRP and CS partners follow
        /// at 43 and 44. Each is 3 above the OV member with the same middle part, for example 40 to
        /// 43.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_B_AT = 42,		
        /// <summary>
        /// B group, AT half, CRP variant: 39 + 0 * 6 + 3 + 1 = 43. Its OV partner,
        /// INSTRUMENT_BC7M_INTERNAL_B_CRP_OV, is 43 - 3 = 40, and its INTERNATIONAL twin is 43 + 24
        /// = 67. The name is what the data contract serializer writes, so it is fixed for stored
        /// and exchanged data.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_B_CRP_AT = 43,		
        /// <summary>
        /// B group, AT half, CS variant: 39 + 0 + 3 + 2 = 44. This is the highest value of the B
        /// group, so the S group can begin at 45. The OV partner is 41 and the INTERNATIONAL twin
        /// is 44 + 24 = 68.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_B_CS_AT = 44,		
        /// <summary>
        /// The S group starts at 39 + 1 * 6 = 45 and runs to 50. For example, S_CS_AT is 45 + 3 + 2
        /// = 50.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_S_OV = 45,		
        /// <summary>
        /// S group (index 1), OV half, CRP variant: 39 + 1 * 6 + 0 + 1 = 46. Its AT partner is 49
        /// and its INTERNATIONAL twin is 70. The B member with the same middle part is 40, which is
        /// 6 lower, as between any two neighbouring groups.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_S_CRP_OV = 46,		
        /// <summary>
        /// S group, OV half, CS variant: 45 + 0 + 2 = 47. It closes the OV half of the S group, so
        /// the AT half begins at 48. The AT partner is 50 and the INTERNATIONAL twin is 47 + 24 =
        /// 71.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_S_CS_OV = 47,		
        /// <summary>
        /// S group, AT half, plain variant: 45 + 3 + 0 = 48. Its OV partner is
        /// INSTRUMENT_BC7M_INTERNAL_S_OV (45) and its INTERNATIONAL twin is 72. The B counterpart
        /// INSTRUMENT_BC7M_INTERNAL_B_AT is 42, which is 6 lower.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_S_AT = 48,		
        /// <summary>
        /// S group, AT half, CRP variant: 45 + 3 + 1 = 49. Its OV partner is 46 and its
        /// INTERNATIONAL twin is 73. The layout runs backwards as well: 49 - 39 = 10, 10 / 6 = 1
        /// gives group S, and 10 % 6 = 4 gives AT (4 / 3 = 1) with CRP (4 % 3 = 1).
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_S_CRP_AT = 49,		
        /// <summary>
        /// Last member of the S group. Decoding 50 the same way: 50 - 39 = 11, 11 / 6 = 1 gives S,
        /// and 11 % 6 = 5 splits into AT (5 / 3 = 1) and CS (5 % 3 = 2). The next value, 51, opens
        /// the R group.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_S_CS_AT = 50,		
        /// <summary>
        /// The R group starts at 39 + 2 * 6 = 51. For example, R_CRP_AT is 51 + 3 + 1 = 55.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_R_OV = 51,		
        /// <summary>
        /// R group (index 2), OV half, CRP variant: 39 + 2 * 6 + 0 + 1 = 52. Its AT partner is 55
        /// and its INTERNATIONAL twin is 52 + 24 = 76. The S member with the same suffix is 46,
        /// which is 6 lower.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_R_CRP_OV = 52,		
        /// <summary>
        /// R group, OV half, CS variant: 51 + 2 = 53. It ends the OV half of the R group. The AT
        /// partner is 56 and the INTERNATIONAL twin is 77. Decoding gives 53 - 39 = 14: 14 / 6 = 2
        /// for R, then 14 % 6 = 2, which means OV (2 / 3 = 0) and CS (2 % 3 = 2).
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_R_CS_OV = 53,		
        /// <summary>
        /// R group, AT half, plain variant: 51 + 3 + 0 = 54. Its OV partner is
        /// INSTRUMENT_BC7M_INTERNAL_R_OV (51) and its INTERNATIONAL twin is 54 + 24 = 78. Like the
        /// whole block, it carries no capability attributes, so a model lookup on this value gets
        /// no dispatch, QC or analyze mode data.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_R_AT = 54,		
        /// <summary>
        /// R group, AT half, CRP variant. Decoding 55: 55 - 39 = 16, 16 / 6 = 2 gives R, and 16 % 6
        /// = 4 gives AT with CRP. Its OV partner is 52 and its INTERNATIONAL twin is 55 + 24 = 79.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_R_CRP_AT = 55,		
        /// <summary>
        /// R group, AT half, CS variant: 51 + 3 + 2 = 56. It is the last R member, and BPLUS begins
        /// at 57. Decoding gives 56 - 39 = 17: 17 / 6 = 2 for R, 17 % 6 = 5 for AT with CS. The OV
        /// partner is 53.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_R_CS_AT = 56,		
        /// <summary>
        /// The BPLUS group starts at 39 + 3 * 6 = 57. It closes the INTERNAL block at 62, so the
        /// next free value after this block is 63.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_BPLUS_OV = 57,		
        /// <summary>
        /// BPLUS group (index 3), OV half, CRP variant: 39 + 3 * 6 + 0 + 1 = 58. Its AT partner is
        /// 61 and its INTERNATIONAL twin is 58 + 24 = 82. The R member with the same suffix is 52,
        /// which is 6 lower.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_BPLUS_CRP_OV = 58,		
        /// <summary>
        /// BPLUS group, OV half, CS variant: 57 + 2 = 59. It ends the OV half of the last INTERNAL
        /// group. The AT partner is 62 and the INTERNATIONAL twin is 59 + 24 = 83.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_BPLUS_CS_OV = 59,		
        /// <summary>
        /// BPLUS group, AT half, plain variant: 57 + 3 + 0 = 60. Its OV partner is
        /// INSTRUMENT_BC7M_INTERNAL_BPLUS_OV (57) and its INTERNATIONAL twin is 84. Decoding gives
        /// 60 - 39 = 21: 21 / 6 = 3 for BPLUS, 21 % 6 = 3 for AT with the plain variant.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_BPLUS_AT = 60,		
        /// <summary>
        /// BPLUS group, AT half, CRP variant: 57 + 3 + 1 = 61. Its OV partner is 58 and its
        /// INTERNATIONAL twin is 61 + 24 = 85. The name goes onto the wire, so it must match what
        /// readers of the data contract expect.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_BPLUS_CRP_AT = 61,		
        /// <summary>
        /// Highest INTERNAL value. Decoding gives 62 - 39 = 23: 23 / 6 = 3 for BPLUS, 23 % 6 = 5
        /// for AT with CS. Its OV partner is 59. The INTERNAL block spans 39 to 62, which is 24
        /// values with none skipped.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNAL_BPLUS_CS_AT = 62,			
        /// <summary>
        /// The INTERNATIONAL block starts at 63 = 39 + 24. It repeats the INTERNAL block member for
        /// member in the same order, so each INTERNATIONAL value is its INTERNAL twin plus 24. For
        /// example, INTERNAL_S_CS_AT is 50 and INTERNATIONAL_S_CS_AT is 74. The same points apply
        /// here: no capability attributes, and serialization by name.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_B_OV = 63,		
        /// <summary>
        /// Across both blocks, any value v from 39 to 86 splits as v - 39 = 24 * block + 6 * group
        /// + 3 * half + variant. For this member: 64 - 39 = 25 = 24 * 1 + 0 + 0 + 1, which gives
        /// INTERNATIONAL, B, OV, CRP. Its INTERNAL twin is 40 and its AT partner is 67.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_B_CRP_OV = 64,		
        /// <summary>
        /// INTERNATIONAL B group, OV half, CS variant: 63 + 0 + 0 + 2 = 65. It is its INTERNAL twin
        /// (41) plus 24. Its AT partner is 65 + 3 = 68, which ends the B group in this block.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_B_CS_OV = 65,		
        /// <summary>
        /// INTERNATIONAL B group, AT half, plain variant: 63 + 3 = 66. Its INTERNAL twin is
        /// INSTRUMENT_BC7M_INTERNAL_B_AT (42) and its OV partner is 63. Under the general split, 66
        /// - 39 = 27 = 24 + 3, which means block 1, group 0, AT, plain.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_B_AT = 66,		
        /// <summary>
        /// INTERNATIONAL B group, AT half, CRP variant: 63 + 3 + 1 = 67. Its INTERNAL twin is 43
        /// and its OV partner is 64. Like every member of this block, it has only [EnumMember] and
        /// is serialized by its name.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_B_CRP_AT = 67,		
        /// <summary>
        /// Last INTERNATIONAL B member: 63 + 3 + 2 = 68, which is its INTERNAL twin (44) plus 24.
        /// Its OV partner is 65. The next value, 69, starts the INTERNATIONAL S group.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_B_CS_AT = 68,		
        /// <summary>
        /// The S group here starts at 63 + 6 = 69, which is INTERNAL_S_OV (45) plus 24.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_S_OV = 69,		
        /// <summary>
        /// INTERNATIONAL S group, OV half, CRP variant: 69 + 1 = 70. Its INTERNAL twin is 46 and
        /// its AT partner is 73. Under the general split, 70 - 39 = 31 = 24 + 6 + 0 + 1.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_S_CRP_OV = 70,		
        /// <summary>
        /// INTERNATIONAL S group, OV half, CS variant: 69 + 2 = 71. It is its INTERNAL twin (47)
        /// plus 24. Its AT partner is 74, and the AT half of this group begins at 72.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_S_CS_OV = 71,		
        /// <summary>
        /// INTERNATIONAL S group, AT half, plain variant: 69 + 3 = 72. Its INTERNAL twin is
        /// INSTRUMENT_BC7M_INTERNAL_S_AT (48) and its OV partner is 69. The B counterpart in this
        /// block is 66, which is 6 lower.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_S_AT = 72,		
        /// <summary>
        /// INTERNATIONAL S group, AT half, CRP variant: 69 + 3 + 1 = 73. Its INTERNAL twin is 49
        /// and its OV partner is 70. Under the general split, 73 - 39 = 34 = 24 + 6 + 3 + 1.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_S_CRP_AT = 73,		
        /// <summary>
        /// Last INTERNATIONAL S member. Under the general split, 74 - 39 = 35 = 24 * 1 + 6 * 1 + 3
        /// + 2, which means INTERNATIONAL, S, AT, CS. Its OV partner is 71. The R group follows at
        /// 75.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_S_CS_AT = 74,		
        /// <summary>
        /// The R group here starts at 63 + 12 = 75. For example, R_CS_AT is 75 + 3 + 2 = 80, which
        /// is INTERNAL_R_CS_AT (56) plus 24.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_R_OV = 75,		
        /// <summary>
        /// INTERNATIONAL R group, OV half, CRP variant: 75 + 1 = 76. It is its INTERNAL twin (52)
        /// plus 24. Its AT partner is 79. The S member with the same suffix here is 70, which is 6
        /// lower.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_R_CRP_OV = 76,		
        /// <summary>
        /// INTERNATIONAL R group, OV half, CS variant: 75 + 2 = 77. Its INTERNAL twin is 53 and its
        /// AT partner is 80. Under the general split, 77 - 39 = 38 = 24 + 12 + 0 + 2.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_R_CS_OV = 77,		
        /// <summary>
        /// INTERNATIONAL R group, AT half, plain variant: 75 + 3 = 78. Its INTERNAL twin is
        /// INSTRUMENT_BC7M_INTERNAL_R_AT (54) and its OV partner is 75. It carries no capability
        /// attributes, like the rest of the block.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_R_AT = 78,		
        /// <summary>
        /// INTERNATIONAL R group, AT half, CRP variant: 75 + 3 + 1 = 79. Its INTERNAL twin is 55
        /// and its OV partner is 76. Under the general split, 79 - 39 = 40 = 24 + 12 + 3 + 1.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_R_CRP_AT = 79,		
        /// <summary>
        /// Last INTERNATIONAL R member. Under the general split, 80 - 39 = 41 = 24 * 1 + 6 * 2 + 3
        /// + 2. Its OV partner is 77. The INTERNATIONAL BPLUS group begins at 81.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_R_CS_AT = 80,		
        /// <summary>
        /// The BPLUS group here starts at 63 + 18 = 81. It ends the INTERNATIONAL block at 86,
        /// which is INTERNAL_BPLUS_CS_AT (62) plus 24.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_BPLUS_OV = 81,		
        /// <summary>
        /// INTERNATIONAL BPLUS group, OV half, CRP variant: 81 + 1 = 82. It is its INTERNAL twin
        /// (58) plus 24. Its AT partner is 85. Under the general split, 82 - 39 = 43 = 24 + 18 + 0
        /// + 1.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_BPLUS_CRP_OV = 82,		
        /// <summary>
        /// INTERNATIONAL BPLUS group, OV half, CS variant: 81 + 2 = 83. Its INTERNAL twin is 59 and
        /// its AT partner is 86. It ends the last OV half of both blocks.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_BPLUS_CS_OV = 83,		
        /// <summary>
        /// INTERNATIONAL BPLUS group, AT half, plain variant: 81 + 3 = 84. Its INTERNAL twin is
        /// INSTRUMENT_BC7M_INTERNAL_BPLUS_AT (60) and its OV partner is 81. Under the general
        /// split, 84 - 39 = 45 = 24 + 18 + 3 + 0.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_BPLUS_AT = 84,		
        /// <summary>
        /// INTERNATIONAL BPLUS group, AT half, CRP variant: 81 + 3 + 1 = 85. Its INTERNAL twin is
        /// 61 and its OV partner is 82. Only [EnumMember] is present, so the serialized form is the
        /// member name.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_BPLUS_CRP_AT = 85,		
        /// <summary>
        /// Highest BC7M value. Under the general split, 86 - 39 = 47 = 24 + 18 + 3 + 2, which means
        /// INTERNATIONAL, BPLUS, AT, CS. Its OV partner is 83. The two blocks together fill 39 to
        /// 86 with 48 values, and the next member, INSTRUMENT_CRP_BP200, takes 87.
        /// </summary>
        [EnumMember]
        INSTRUMENT_BC7M_INTERNATIONAL_BPLUS_CS_AT = 86,	
        /// <summary>
        /// This member carries none of the attributes that CRP (value 9) has: no
        /// ConsistencyGroupIVDType with CRP, no CrpCorrectedAttritute, no AnalyzeModeGroup.Crp and
        /// no CRP QC channel group. Anything that picks out CRP-capable models by reading those
        /// attributes will not include this value.
        /// </summary>
        [EnumMember]
        INSTRUMENT_CRP_BP200 = 87,

        //6800plus内部报告中部分参数支持
        [EnumMember]
        INSTRUMENT_6800PLUS_PLTANALYZEPARAS = 88,
        /// <summary>
        /// The enum has no [Flags], and the three 6800PLUS values (88, 89, 90) are separate codes,
        /// not bits. 89 is 88 + 1, so 89 &amp; 88 == 88. As a result,
        /// INSTRUMENT_6800PLUS_INTERREPORTPARAS.HasFlag(INSTRUMENT_6800PLUS_PLTANALYZEPARAS)
        /// returns true even though the values mean different things. Test these members with ==
        /// only.
        /// </summary>
        [EnumMember]
        INSTRUMENT_6800PLUS_INTERREPORTPARAS = 89,
        /// <summary>
        /// The combined case has its own value, 90. OR-ing the two single members gives 88 | 89 =
        /// 89, which is not 90. HasFlag also misleads on this value: 90 &amp; 88 == 88 makes
        /// HasFlag(PLTANALYZEPARAS) true, but 90 &amp; 89 == 88 makes HasFlag(INTERREPORTPARAS)
        /// false.
        /// </summary>
        [EnumMember]
        INSTRUMENT_6800PLUS_PLTANALYZEPARAS_INTERREPORTPARAS = 90,

        /// <summary>
        /// BC-60R VET
        /// </summary>
        [EnumMember]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_BC60R_VET", "IDS_SET_BC60R_VET", InstrumentType.None, InstrumentCategory.BloodCell)]
        [NativeDataTransLibrary(true)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_BC60R_VET)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid })]
        BC60R_VET = 91,

        /// <summary>
        /// BC-5000 VET
        /// </summary>
        [EnumMember]
        [NativeDataTransLibrary(true)]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_BC5000_VET", "IDS_SET_BC5000_VET", InstrumentType.None, InstrumentCategory.BloodCell)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_BC5000_VET)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid })]
        BC5000_VET = 92,

        /// <summary>
        /// BC-75R VET
        /// </summary>
        [EnumMember]
        [NativeDataTransLibrary(true)]
        [Instrument(IsSupportDispatch = true, IsSupportSyncQCControlStatus = true)]
        [InstrumentClassify("IDS_SET_BC75R_VET", "IDS_SET_BC75R_VET", InstrumentType.None, InstrumentCategory.BloodCell)]
        [NativeDataTransInstrumentType(Libcommport.DataTransNativeMethods.InstrumentType.INSTRUMENT_BC75R_VET)]
        [ConsistencyGroupIVDType(ConsistencyIVDType.BloodRoutine)]
        [InstrumentAnalyzeMode(new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine }, true)]
        [InstrumentParaVersion(ParaVersion.BCCommomPara)]
        [InstrumentSupportQC(true)]
        [InstrumentQCChannelGroup(new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine, InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid }, new InstrumentQCChannelType[] { InstrumentQCChannelType.BloodRoutine | InstrumentQCChannelType.BodyFluid })]
        BC75R_VET = 93
    }
}
