/*
 * Holds the parameter name strings as readonly fields on one shared object. Each value equals its
 * field name except Saa and SaaCrp. The object also carries AbnormalParams, a list of 20
 * microscope recheck names. A static field initializer builds it through the private constructor.
 * C# sets the string field initializers before the constructor body runs, and the body fills
 * AbnormalParams from MicroCheckParaNameWordsProvider.Instance, which initializes that class
 * first. The collection classes read their entries from this object, so it must be fully built
 * before any of them can be.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = "http://labdata.example/")]
    public class ParaNameWordsProvider
    {
        /// <summary>
        /// Private, so the static instance field holds the only object that ordinary code creates.
        /// Because AbnormalParams is readonly, it can only be assigned here. After that its
        /// reference is fixed, but Add and Remove calls from any caller can still change its
        /// contents.
        /// </summary>
        private ParaNameWordsProvider()
        {
            // Assigned before the adds below, because the field starts as null and an Add on null
            // would throw a NullReferenceException.
            this.AbnormalParams = new List<string>();
            // Every read of MicroCheckParaNameWordsProvider.Instance returns the same shared
            // object, and the first read runs that class's static initializer. Add order is list
            // order: NeuSN is at index 0 and Pla at index 19.
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.NeuSN);
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.NeuBN);
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.ALym);
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.PlaALym);
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.MonALym);
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.InfALym);
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.OtherALym);
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.NeuMetGran);
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.NeuMyeGran);
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.ProGran);
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.EosProGran);
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.BasProGran);
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.Blasts);
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.BlaNeu);
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.BlaMon);
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.BlaLym);
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.BlaImm);
            // ProLym and ProMon come after the blast names, at indices 17 and 18, unlike their
            // field order in MicroCheckParaNameWordsProvider.
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.ProLym);
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.ProMon);
            // Neu, Lym, Mon, Eos, Bas, NRbc and Other are never added, so a Contains check on
            // AbnormalParams returns false for them.
            this.AbnormalParams.Add(MicroCheckParaNameWordsProvider.Instance.Pla);
        }

        /// <summary>
        /// Returns the same object on every read. There is no lazy creation or locking here,
        /// because the type's static initializer has already built the object.
        /// </summary>
        public static ParaNameWordsProvider Instance { get { return instance; } }

        /// <summary>
        /// This is the type's only static field initializer, so declaring it after Instance changes
        /// nothing.
        /// </summary>
        private static ParaNameWordsProvider instance = new ParaNameWordsProvider();

        /// <summary>
        /// 分类计数常规
        /// </summary>
        [DataMember]
        public readonly List<string> AbnormalParams;

        /// <summary>
        /// The collection classes copy names from the fields starting here. For example,
        /// CellaVisionExpandParamCollection reads Wbc, Rbc, Hgb and others, and
        /// NoCanEditParamCollection reads the Count names.
        /// </summary>
        [DataMember]
        public readonly string Wbc = "Wbc";

        /// <summary>
        /// The differential names come in Count and Percent pairs. NoCanEditParamCollection lists
        /// only the Count half, and CellaVisionExpandParamCollection lists only the Percent half.
        /// </summary>
        [DataMember]
        public readonly string BasCount = "BasCount";

        [DataMember]
        public readonly string BasPercent = "BasPercent";

        [DataMember]
        public readonly string NeuCount = "NeuCount";

        [DataMember]
        public readonly string NeuPercent = "NeuPercent";

        [DataMember]
        public readonly string EosCount = "EosCount";

        [DataMember]
        public readonly string EosPercent = "EosPercent";

        [DataMember]
        public readonly string LymCount = "LymCount";

        [DataMember]
        public readonly string LymPercent = "LymPercent";

        [DataMember]
        public readonly string MonCount = "MonCount";

        [DataMember]
        public readonly string MonPercent = "MonPercent";

        [DataMember]
        public readonly string RetPercent = "RetPercent";

        [DataMember]
        public readonly string RetCount = "RetCount";

        [DataMember]
        public readonly string Irf = "Irf";

        [DataMember]
        public readonly string Lfr = "Lfr";

        [DataMember]
        public readonly string Mfr = "Mfr";

        [DataMember]
        public readonly string Hfr = "Hfr";

        [DataMember]
        public readonly string Rbc = "Rbc";

        [DataMember]
        public readonly string Hgb = "Hgb";

        [DataMember]
        public readonly string Mcv = "Mcv";

        [DataMember]
        public readonly string Mch = "Mch";

        [DataMember]
        public readonly string Mchc = "Mchc";

        /// <summary>
        /// Only RdwCV, not RdwSD, is in the CellaVision expand list.
        /// </summary>
        [DataMember]
        public readonly string RdwCV = "RdwCV";

        [DataMember]
        public readonly string RdwSD = "RdwSD";

        [DataMember]
        public readonly string Hct = "Hct";

        /// <summary>
        /// NrbcCount is in the not-editable list, while NrbcPercent is in the CellaVision expand
        /// list.
        /// </summary>
        [DataMember]
        public readonly string NrbcCount = "NrbcCount";

        [DataMember]
        public readonly string NrbcPercent = "NrbcPercent";

        [DataMember]
        public readonly string Plt = "Plt";

        [DataMember]
        public readonly string Mpv = "Mpv";

        [DataMember]
        public readonly string Pdw = "Pdw";

        [DataMember]
        public readonly string Pct = "Pct";

        [DataMember]
        public readonly string Plcr = "Plcr";

        [DataMember]
        public readonly string Plcc = "Plcc";

        [DataMember]
        public readonly string PltI = "PltI";

        [DataMember]
        public readonly string WbcD = "WbcD";

        /// <summary>
        /// ImgCount is in the not-editable list, but ImgPercent is not in the CellaVision expand
        /// list, unlike the other differential pairs there.
        /// </summary>
        [DataMember]
        public readonly string ImgCount = "ImgCount";

        [DataMember]
        public readonly string ImgPercent = "ImgPercent";

        [DataMember]
        public readonly string HfcCount = "HfcCount";

        [DataMember]
        public readonly string HfcPercent = "HfcPercent";

        [DataMember]
        public readonly string WbcB = "WbcB";

        [DataMember]
        public readonly string WbcR = "WbcR";

        [DataMember]
        public readonly string RbcO = "RbcO";

        [DataMember]
        public readonly string PltO = "PltO";

        [DataMember]
        public readonly string WbcN = "WbcN";

        [DataMember]
        public readonly string PdwSD = "PdwSD";

        //体液
        [DataMember]
        public readonly string InRCount = "InRCount";

        [DataMember]
        public readonly string InRPercent = "InRPercent";

        [DataMember]
        public readonly string WbcBf = "WbcBf";

        [DataMember]
        public readonly string RbcBf = "RbcBf";

        [DataMember]
        public readonly string MnCount = "MnCount";

        [DataMember]
        public readonly string PmnCount = "PmnCount";

        [DataMember]
        public readonly string MnPercent = "MnPercent";

        [DataMember]
        public readonly string PmnPercent = "PmnPercent";

        [DataMember]
        public readonly string TncbfCount = "TncbfCount";

        [DataMember]
        public readonly string EosbfCount = "EosbfCount";

        [DataMember]
        public readonly string EosbfPercent = "EosbfPercent";

        [DataMember]
        public readonly string HfbfCount = "HfbfCount";

        [DataMember]
        public readonly string HfbfPercent = "HfbfPercent";

        [DataMember]
        public readonly string RbcbfR = "RbcbfR";

        [DataMember]
        public readonly string LybfCount = "LybfCount";

        [DataMember]
        public readonly string LybfPercent = "LybfPercent";

        [DataMember]
        public readonly string MobfCount = "MobfCount";

        [DataMember]
        public readonly string MobfPercent = "MobfPercent";

        [DataMember]
        public readonly string Ipf = "Ipf";

        [DataMember]
        public readonly string MicCount = "MicCount";

        [DataMember]
        public readonly string MicPercent = "MicPercent";

        [DataMember]
        public readonly string MacCount = "MacCount";

        [DataMember]
        public readonly string MacPercent = "MacPercent";

        [DataMember]
        public readonly string Mrv = "Mrv";

        /// <summary>
        /// Names are matched as exact strings, so mixed forms such as WbcBf, EosbfCount and
        /// NeuCountbf must be written exactly as they stand.
        /// </summary>
        [DataMember]
        public readonly string NeuCountbf = "NeuCountbf";

        [DataMember]
        public readonly string NeuPerbf = "NeuPerbf";

        [DataMember]
        public readonly string Rhe = "Rhe";

        /// <summary>
        /// Crp, HSCrp and ConCrp make up CrpParamCollection. DefaultCrp and RawCrp are defined
        /// below but are not in that list.
        /// </summary>
        [DataMember]
        public readonly string Crp = "Crp";

        [DataMember]
        public readonly string HSCrp = "HSCrp";

        [DataMember]
        public readonly string ConCrp = "ConCrp";

        [DataMember]
        public readonly string DefaultCrp = "DefaultCrp";

        [DataMember]
        public readonly string RawCrp = "RawCrp";

        [DataMember]
        public readonly string Mchr = "Mchr";

        [DataMember]
        public readonly string Hdw = "Hdw";

        [DataMember]
        public readonly string Mpc = "Mpc";

        [DataMember]
        public readonly string Mpm = "Mpm";

        [DataMember]
        public readonly string HyperPercent = "HyperPercent";

        [DataMember]
        public readonly string HypoPercent = "HypoPercent";

        [DataMember]
        public readonly string Rpi = "Rpi";

        [DataMember]
        public readonly string FrcCount = "FrcCount";

        [DataMember]
        public readonly string FrcPercent = "FrcPercent";

        /// <summary>
        /// H_Ipf, like H_NRPercent and L_NRPercent further down, keeps the underscore in its value
        /// as well as in its name.
        /// </summary>
        [DataMember]
        public readonly string H_Ipf = "H_Ipf";

        [DataMember]
        public readonly string IpfCount = "IpfCount";

        [DataMember]
        public readonly string WbcO = "WbcO";

        [DataMember]
        public readonly string TncB = "TncB";

        [DataMember]
        public readonly string TncN = "TncN";

        [DataMember]
        public readonly string TncD = "TncD";

        [DataMember]
        public readonly string ImeCount = "ImeCount";

        [DataMember]
        public readonly string ImePercent = "ImePercent";

        [DataMember]
        public readonly string H_NRPercent = "H_NRPercent";

        [DataMember]
        public readonly string L_NRPercent = "L_NRPercent";

        [DataMember]
        public readonly string Nlr = "Nlr";

        [DataMember]
        public readonly string Plr = "Plr";
        /// <summary>
        /// T1/T2通道数据
        /// </summary>
        [DataMember]
        public readonly string NeuX = "NeuX";

        /// <summary>
        /// X, Y and Z names exist for each of Neu, Lym and Mon, nine fields in all, each with a
        /// value equal to its name.
        /// </summary>
        [DataMember]
        public readonly string NeuY = "NeuY";

        [DataMember]
        public readonly string NeuZ = "NeuZ";

        [DataMember]
        public readonly string LymX = "LymX";

        [DataMember]
        public readonly string LymY = "LymY";

        [DataMember]
        public readonly string LymZ = "LymZ";

        [DataMember]
        public readonly string MonX = "MonX";

        [DataMember]
        public readonly string MonY = "MonY";

        [DataMember]
        public readonly string MonZ = "MonZ";

        [DataMember]
        public readonly string Srbc = "Srbc";

        [DataMember]
        public readonly string Lrbc = "Lrbc";

        [DataMember]
        public readonly string Smcv = "Smcv";

        [DataMember]
        public readonly string Lmcv = "Lmcv";


        //糖化血红蛋白
        [DataMember]
        public readonly string Hba1cNgsp = "Hba1cNgsp";

        [DataMember]
        public readonly string Hba1cMonos = "Hba1cMonos";

        [DataMember]
        public readonly string Hba1cIfcc = "Hba1cIfcc";

        [DataMember]
        public readonly string Hbf = "Hbf";

        [DataMember]
        public readonly string Hba1 = "Hba1";

        [DataMember]
        public readonly string Eag = "Eag";

        /// <summary>
        /// Saa holds "SAA" rather than its field name. Code comparing with this value should read
        /// the field instead of writing a literal such as "Saa".
        /// </summary>
        [DataMember]
        public readonly string Saa = "SAA";

        /// <summary>
        /// SaaCrp likewise holds "SAACRP". These two values are the only entries of
        /// SaaParamCollection.
        /// </summary>
        [DataMember]
        public readonly string SaaCrp = "SAACRP";
    }
}
